/*
 * Wraps the raster, vector and model elements of the ARS data behind one base class that exposes
 * their file lists, compressed-file record and bounds, and orders elements by comparing their
 * files. Each subclass constructor copies its ARS element's Compressedfile and Files into the base
 * fields, and the base's Files, Size and comparison members read only those fields. Element
 * comparison pairs each file of the first element with a matching file of the second through
 * ResourceFile's operators, then tallies which side holds newer files. Remove and
 * AddCompressedFileInfo write straight into the underlying ARS objects.
 */
using System;
using System.Collections.Generic;

using ARS;
using MU = ManagedUtils;

namespace ResourceManager
{
    public abstract class ResourceElement
    {
        /// <summary>
        /// Set by every subclass constructor to the wrapper it is given; ParentResource returns it
        /// unchanged.
        /// </summary>
        protected Resource m_parentResource;
        /// <summary>
        /// Null when the ARS element had no compressed-file record at construction;
        /// HasCompressedUUID, CompressedUUID and CompressedSize test it before use.
        /// </summary>
        protected Compressedfile m_compressed;
        /// <summary>
        /// File sections of the element; each section carries one path that is shared by all the
        /// files it lists.
        /// </summary>
        protected List<Files> m_files;

        public abstract void Remove();
        public abstract void AddCompressedFileInfo(Guid compUUID, DateTime sourcetime, Int64 size);

        /// <summary>
        /// Flattens every section into a new list on each read, copying each ARS file into a
        /// ResourceFile and giving it its section's path; edits to the returned objects do not
        /// reach m_files. Example: section a with two files and section b with one give three
        /// entries, the first two with Path a.
        /// </summary>
        public IList<ResourceFile> Files
        {
            get
            {
                IList<ResourceFile> files = new List<ResourceFile>();
                ResourceFile file;
                foreach (Files section in m_files)
                {
                    foreach (ARS.File file1 in section.File)
                    {
                        file = new ResourceFile(file1);
                        file.Path = section.path;
                        files.Add(file);
                    }
                }
                return files;
            }
        }
        /// <summary>
        /// Sum of the listed file sizes, rebuilt through Files on every read; an element with no
        /// files gives 0. Example: files of 100 and 250 bytes give 350.
        /// </summary>
        public Int64 Size
        {
            get
            {
                Int64 size = 0;
                foreach (ResourceFile file in Files)
                {
                    size += file.size;
                }
                return size;
            }
        }
        public DateTime SourceTime
        {
            get
            {
                return m_compressed.sourcetime;
            }
        }
        /// <summary>
        /// Size recorded in the compressed-file record, not the sum of the listed files that Size
        /// returns.
        /// </summary>
        public Int64 CompressedSize
        {
            get
            {
                if (m_compressed == null)
                {
                    throw new InvalidOperationException("No Compressed GUID for this element");
                }
                return m_compressed.size;
            }
        }

        public bool HasCompressedUUID
        {
            get
            {
                if (m_compressed != null)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Parses the stored UUID string; AddCompressedFileInfo stores Guid.ToString output, which
        /// this constructor reads back. A stored string that is not a GUID makes the constructor
        /// throw FormatException.
        /// </summary>
        public Guid CompressedUUID
        {
            get
            {
                if (m_compressed == null)
                {
                    throw new InvalidOperationException("No Compressed GUID for this element");
                }
                return new Guid(m_compressed.UUID);
            }
        }

        public abstract ResourceType Type
        {
            get;
        }
        public abstract MU.Rect Rect
        {
            get;
        }

        /// <summary>
        /// True only when the detailed comparison ends as Equal; a compatible but newer or older
        /// result counts as unequal.
        /// </summary>
        private static bool CompareResourceFiles(ResourceElement a, ResourceElement b)
        {
            CompareResult ret;
            CompareResourceFiles(a, b, out ret);
            return (ret == CompareResult.Equal);
        }

        /// <summary>
        /// Gives NotComparable and false when exactly one side is null, and NotCompatible and false
        /// when file counts differ or some file of a has no matching file in b. Otherwise it
        /// returns true, including for FirstIsNewer and FirstIsOlder, so callers must read res
        /// rather than the return value.
        /// </summary>
        private static bool CompareResourceFiles(ResourceElement a, ResourceElement b, out CompareResult res)
        {
            // Also covers both arguments being null, which gives Equal.
            if (object.ReferenceEquals(a, b))
            {
                res = CompareResult.Equal;
                return true;
            }
            // Casting to object keeps the overloaded == out of this test, so it cannot recurse
            // back here.
            if ((object)a == null || (object)b == null)
            {
                res = CompareResult.NotComparable;
                return false;
            }
            IList<ResourceFile> af = a.Files;
            IList<ResourceFile> bf = b.Files;
            if (af.Count != bf.Count)
            {
                res = CompareResult.NotCompatible;
                return false;
            }
            // Tallied per file of a; nothing marks a file of b as used, so one file of b can be
            // matched by several files of a.
            int same = 0;
            int newerCount = 0;
            int olderCount = 0;

            bool bFound;
            foreach (ResourceFile aa in af)
            {
                bFound = false;
                // For files with different names all three ResourceFile operators are false, so
                // the scan moves on to the next file of b. A same-named file that differs only in
                // size also fails all three, and the scan continues past it.
                foreach (ResourceFile bb in bf)
                {
                    if (aa == bb)
                    {
                        ++same;
                        bFound = true;
                        break;
                    }
                    // Older means the file of a has an earlier source or local time by more than
                    // the margin ResourceFile allows.
                    if (aa < bb)
                    {
                        ++olderCount;
                        bFound = true;
                        break;
                    }
                    if (aa > bb)
                    {
                        ++newerCount;
                        bFound = true;
                        break;
                    }
                }
                // No file of b had the same name with equal times or a time difference.
                if (!bFound)
                {
                    res = CompareResult.NotCompatible;
                    return false;
                }
            }
            // Files that compare equal do not affect the outcome. Ties go to FirstIsOlder: one
            // newer and one older file give FirstIsOlder, as do zero newer and two older.
            if (newerCount == 0 && olderCount == 0)
            {
                res = CompareResult.Equal;
            }
            else if (newerCount > olderCount)
            {
                res = CompareResult.FirstIsNewer;
            }
            else
            {
                res = CompareResult.FirstIsOlder;
            }
            return true;
        }

        /// <summary>
        /// Uses the same file comparison as ==, so elements of different subclasses whose files
        /// match are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ResourceElement re = obj as ResourceElement;
            if ((object)re == null)
            {
                return false;
            }

            return CompareResourceFiles(this, re);
        }

        public bool Equals(ResourceElement p)
        {
            //If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            return CompareResourceFiles(this, p);
        }

        /// <summary>
        /// XOR does not depend on iteration order; an element with no files hashes to 0, and two
        /// files whose hashes are the same cancel each other out.
        /// </summary>
        public override int GetHashCode()
        {
            // Equal elements hold files of the same names, in any order.
            int hash = 0;
            foreach (ResourceFile file in Files)
            {
                hash ^= file.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Null on both sides is equal; null on one side only is not.
        /// </summary>
        public static bool operator ==(ResourceElement a, ResourceElement b)
        {
            return CompareResourceFiles(a, b);
        }

        public static bool operator !=(ResourceElement a, ResourceElement b)
        {
            return !(a == b);
        }

        /// <summary>
        /// False whenever the elements are not comparable or not compatible, so an element pair can
        /// be neither ==, &lt; nor &gt;.
        /// </summary>
        public static bool operator <(ResourceElement a, ResourceElement b)
        {
            CompareResult ret;
            CompareResourceFiles(a, b, out ret);
            return (ret == CompareResult.FirstIsOlder);
        }

        public static bool operator >(ResourceElement a, ResourceElement b)
        {
            CompareResult ret;
            CompareResourceFiles(a, b, out ret);
            return (ret == CompareResult.FirstIsNewer);
        }

        public Resource ParentResource
        {
            get
            {
                return m_parentResource;
            }
        }
    }

    /// <summary>
    /// Keeps the owning ARS raster as well as the element so that Remove can take the element out
    /// of that owner's list.
    /// </summary>
    public class RasterElement : ResourceElement
    {
        private ARSRasterElement_raster m_element;
        private ARSRaster m_parentARSResource;

        /// <summary>
        /// Copies the element's Compressedfile and Files references into the base fields once;
        /// parentResource.ARSResource is read here and stored for Remove.
        /// </summary>
        public RasterElement(ARSRasterElement_raster element, RasterResource parentResource)
        {
            m_element = element;
            m_compressed = m_element.Compressedfile;
            m_files = m_element.Files;
            m_parentARSResource = parentResource.ARSResource;
            m_parentResource = parentResource;
        }

        /// <summary>
        /// Changes only the ARS owner's list; this wrapper and its cached fields stay as they were.
        /// </summary>
        public override void Remove()
        {
            m_parentARSResource.element_raster.Remove(m_element);
        }

        /// <summary>
        /// Creates the record on first use, then overwrites its UUID, source time and size; the
        /// UUID is stored in string form.
        /// </summary>
        public override void AddCompressedFileInfo(Guid compUUID, DateTime sourcetime, Int64 size)
        {
            if (m_element.Compressedfile == null)
            {
                m_element.Compressedfile = new ARS.Compressedfile();
            }
            m_element.Compressedfile.UUID = compUUID.ToString();
            m_element.Compressedfile.sourcetime = sourcetime;
            m_element.Compressedfile.size = size;
        }

        public override ResourceType Type
        {
            get { return ResourceType.Raster; }
        }

        public override MU.Rect Rect
        {
            // Passes the Georef bounds through in left, right, top, bottom order.
            get { return new MU.Rect(m_element.Georef.left, m_element.Georef.right, m_element.Georef.top, m_element.Georef.bottom); }
        }
    }

    public class VectorElement : ResourceElement
    {
        private ARSVectorElement_vector m_element;
        private ARSVector m_parentARSResource;

        public VectorElement(ARSVectorElement_vector element, VectorResource parentResource)
        {
            m_element = element;
            m_compressed = m_element.Compressedfile;
            m_files = m_element.Files;
            m_parentARSResource = parentResource.ARSResource;
            m_parentResource = parentResource;
        }

        public override void Remove()
        {
            // Same handling as the raster element, applied to the vector owner's list.
            m_parentARSResource.element_vector.Remove(m_element);
        }

        public override void AddCompressedFileInfo(Guid compUUID, DateTime sourcetime, Int64 size)
        {
            if (m_element.Compressedfile == null)
            {
                m_element.Compressedfile = new ARS.Compressedfile();
            }
            m_element.Compressedfile.UUID = compUUID.ToString();
            m_element.Compressedfile.sourcetime = sourcetime;
            m_element.Compressedfile.size = size;
        }

        public override ResourceType Type
        {
            get { return ResourceType.Vector; }
        }

        public override MU.Rect Rect
        {
            get { return new MU.Rect(m_element.Georef.left, m_element.Georef.right, m_element.Georef.top, m_element.Georef.bottom); }
        }
    }

    public class ModelElement : ResourceElement
    {
        private ARSModelElement_model m_element;
        private ARSModel m_parentARSResource;

        public ModelElement(ARSModelElement_model element, ModelResource parentResource)
        {
            m_element = element;
            m_compressed = m_element.Compressedfile;
            m_files = m_element.Files;
            m_parentARSResource = parentResource.ARSResource;
            m_parentResource = parentResource;
        }

        public override void Remove()
        {
            // Same handling as the raster element, applied to the model owner's list.
            m_parentARSResource.element_model.Remove(m_element);
        }

        public override void AddCompressedFileInfo(Guid compUUID, DateTime sourcetime, Int64 size)
        {
            if (m_element.Compressedfile == null)
            {
                m_element.Compressedfile = new ARS.Compressedfile();
            }
            m_element.Compressedfile.UUID = compUUID.ToString();
            m_element.Compressedfile.sourcetime = sourcetime;
            m_element.Compressedfile.size = size;
        }

        public override ResourceType Type
        {
            get { return ResourceType.Model; }
        }

        public override MU.Rect Rect
        {
            get { return new MU.Rect(m_element.Georef.left, m_element.Georef.right, m_element.Georef.top, m_element.Georef.bottom); }
        }

        /// <summary>
        /// Returns the inverse of the maximum point density. Example: 4 points per meter gives
        /// 0.25. Only exactly zero is rejected; a negative density passes through as a negative
        /// distance.
        /// </summary>
        public double GetMinSampleDistance()
        {
            if (m_element.pointPerMeterMax == 0.0)
            {
                throw new InvalidOperationException("m_element.pointPerMeterMax == 0");
            }
            
            return 1.0 / m_element.pointPerMeterMax;
        }
    }
}
