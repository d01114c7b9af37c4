// Stand-in for GDAL's C# bindings (namespace OSGeo.GDAL), which no registry serves: only the
// members the program calls, handing on to GDAL's C library (Debian libgdal32, the same name on
// x86-64 and Arm64) through P/Invoke. As in the bindings, a failed call throws
// ApplicationException with GDAL's own message.
using System;
using System.Runtime.InteropServices;

namespace OSGeo.GDAL
{
    public enum Access
    {
        GA_ReadOnly = 0,
        GA_Update = 1
    }

    internal static class Native
    {
        internal const string Library = "libgdal.so.32";

        [DllImport(Library)]
        internal static extern void GDALAllRegister();

        [DllImport(Library)]
        internal static extern IntPtr GDALOpen(string fileName, Access access);

        [DllImport(Library)]
        internal static extern void GDALClose(IntPtr dataset);

        [DllImport(Library)]
        internal static extern IntPtr GDALGetDatasetDriver(IntPtr dataset);

        [DllImport(Library)]
        internal static extern int GDALGetRasterCount(IntPtr dataset);

        [DllImport(Library)]
        internal static extern int GDALGetRasterXSize(IntPtr dataset);

        [DllImport(Library)]
        internal static extern int GDALGetRasterYSize(IntPtr dataset);

        [DllImport(Library)]
        internal static extern int GDALGetGeoTransform(IntPtr dataset, [Out] double[] transform);

        [DllImport(Library)]
        internal static extern IntPtr CPLGetLastErrorMsg();

        [DllImport(Library)]
        internal static extern IntPtr GDALVersionInfo(string request);

        [DllImport(Library)]
        internal static extern IntPtr GDALGetDriverByName(string name);

        [DllImport(Library)]
        internal static extern IntPtr GDALCreateCopy(IntPtr driver, string fileName, IntPtr source, int strict, string[] options, Gdal.GDALProgressFuncDelegate progress, string progressData);

        internal static ApplicationException LastError()
        {
            return new ApplicationException(Marshal.PtrToStringAnsi(CPLGetLastErrorMsg()));
        }
    }

    public static class Gdal
    {
        public delegate int GDALProgressFuncDelegate(double complete, IntPtr message, IntPtr data);

        public static string VersionInfo(string request)
        {
            return Marshal.PtrToStringAnsi(Native.GDALVersionInfo(request));
        }

        /// <summary>
        /// A driver this GDAL lacks gives null, as in the bindings.
        /// </summary>
        public static Driver GetDriverByName(string name)
        {
            IntPtr driver = Native.GDALGetDriverByName(name);
            return driver == IntPtr.Zero ? null : new Driver(driver);
        }

        public static void AllRegister()
        {
            Native.GDALAllRegister();
        }

        public static Dataset Open(string fileName, Access access)
        {
            IntPtr handle = Native.GDALOpen(fileName, access);
            if (handle == IntPtr.Zero)
            {
                throw Native.LastError();
            }
            return new Dataset(handle);
        }
    }

    public class Driver
    {
        internal readonly IntPtr m_handle;

        internal Driver(IntPtr handle)
        {
            m_handle = handle;
        }

        /// <summary>
        /// options: the driver's creation options, as NAME=VALUE.
        /// </summary>
        public Dataset CreateCopy(string fileName, Dataset source, int strict, string[] options, Gdal.GDALProgressFuncDelegate callback, string callbackData)
        {
            // A null options array throws NullReferenceException here, whereas the bindings pass
            // GDAL a null list and so no options. The extra null slot marks the end of the list,
            // as GDAL's C API requires.
            string[] list = new string[options.Length + 1];
            options.CopyTo(list, 0);
            IntPtr copy = Native.GDALCreateCopy(m_handle, fileName, source.m_handle, strict, list, callback, callbackData);
            if (copy == IntPtr.Zero)
            {
                throw Native.LastError();
            }
            return new Dataset(copy);
        }
    }

    /// <summary>
    /// Band has no members here, unlike the bindings' Band, which reads and writes a raster band's
    /// pixels and properties.
    /// </summary>
    public class Band
    {
    }

    /// <summary>
    /// An open dataset; Dispose closes it, and so does the finalizer.
    /// </summary>
    public class Dataset : IDisposable
    {
        internal IntPtr m_handle;

        internal Dataset(IntPtr handle)
        {
            m_handle = handle;
        }

        ~Dataset()
        {
            Dispose();
        }

        public Driver GetDriver()
        {
            IntPtr driver = Native.GDALGetDatasetDriver(m_handle);
            return driver == IntPtr.Zero ? null : new Driver(driver);
        }

        public int RasterCount
        {
            get { return Native.GDALGetRasterCount(m_handle); }
        }

        public int RasterXSize
        {
            get { return Native.GDALGetRasterXSize(m_handle); }
        }

        public int RasterYSize
        {
            get { return Native.GDALGetRasterYSize(m_handle); }
        }

        public void GetGeoTransform(double[] transform)
        {
            Native.GDALGetGeoTransform(m_handle, transform);
        }

        public void Dispose()
        {
            if (m_handle != IntPtr.Zero)
            {
                Native.GDALClose(m_handle);
                m_handle = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }
    }
}
