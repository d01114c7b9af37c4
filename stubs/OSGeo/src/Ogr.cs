// Stand-in for GDAL's OGR C# bindings (namespace OSGeo.OGR), which no registry serves: only the
// members the program calls, handing on to GDAL's C library (Debian libgdal32) through P/Invoke.
using System;
using System.Runtime.InteropServices;

namespace OSGeo.OGR
{
    internal static class Native
    {
        internal const string Library = OSGeo.GDAL.Native.Library;

        [DllImport(Library)]
        internal static extern void OGRRegisterAll();

        [DllImport(Library)]
        internal static extern IntPtr OGROpen(string name, int update, IntPtr driver);

        [DllImport(Library)]
        internal static extern void OGR_DS_Destroy(IntPtr dataSource);

        [DllImport(Library)]
        internal static extern IntPtr OGR_DS_GetLayer(IntPtr dataSource, int index);

        [DllImport(Library)]
        internal static extern int OGR_L_GetExtent(IntPtr layer, out Envelope.Extent extent, int force);
    }

    public static class Ogr
    {
        public static void RegisterAll()
        {
            Native.OGRRegisterAll();
        }

        public static DataSource Open(string name, int update)
        {
            IntPtr handle = Native.OGROpen(name, update, IntPtr.Zero);
            if (handle == IntPtr.Zero)
            {
                throw OSGeo.GDAL.Native.LastError();
            }
            return new DataSource(handle);
        }
    }

    public class DataSource : IDisposable
    {
        private IntPtr m_handle;

        internal DataSource(IntPtr handle)
        {
            m_handle = handle;
        }

        public Layer GetLayerByIndex(int index)
        {
            IntPtr layer = Native.OGR_DS_GetLayer(m_handle, index);
            return layer == IntPtr.Zero ? null : new Layer(layer);
        }

        /// <summary>
        /// Closes the data source; its layers are closed with it.
        /// </summary>
        public void Dispose()
        {
            if (m_handle != IntPtr.Zero)
            {
                Native.OGR_DS_Destroy(m_handle);
                m_handle = IntPtr.Zero;
            }
        }
    }

    public class Layer
    {
        private readonly IntPtr m_handle;

        internal Layer(IntPtr handle)
        {
            m_handle = handle;
        }

        public int GetExtent(Envelope extent, int force)
        {
            return Native.OGR_L_GetExtent(m_handle, out extent.m_extent, force);
        }
    }

    public class Envelope
    {
        [StructLayout(LayoutKind.Sequential)]
        internal struct Extent
        {
            public double MinX;
            public double MaxX;
            public double MinY;
            public double MaxY;
        }

        internal Extent m_extent;

        /// <summary>
        /// These properties are read-only here, while the bindings' Envelope also lets MinX, MaxX,
        /// MinY and MaxY be set.
        /// </summary>
        public double MinX { get { return m_extent.MinX; } }
        public double MaxX { get { return m_extent.MaxX; } }
        public double MinY { get { return m_extent.MinY; } }
        public double MaxY { get { return m_extent.MaxY; } }
    }
}
