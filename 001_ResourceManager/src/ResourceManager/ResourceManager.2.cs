using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using ARS;
using MU = ManagedUtils;

namespace ResourceManager
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(
        AnonymousType = true, 
        TypeName = "raster_archive_managerArchive")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class Raster_archive_managerArchive
    {
        private string _name = null;
        private string _type = null;
        private string _doImageIndex = null;
        private string _imageIndexPath = null;
        private string _dynamic = null;
        private string _imagePath = null;
        private double _elevation;
        private bool _elevationSpecified;
        private double _timeInterval;
        private bool _timeIntervalSpecified;
        private Raster_archive_managerArchiveDefault_image _defaultImage = null;
        private List<Raster_archive_managerArchiveImage> _imageList = null;
        private string _id = null;

        public Raster_archive_managerArchive()
        {
        }

        public Raster_archive_managerArchive(string name, string type, string doImageIndex, string imageIndexPath, string dynamic, string imagePath, double elevation, bool elevationSpecified, double time_interval, bool time_intervalSpecified, Raster_archive_managerArchiveDefault_image default_image, List<Raster_archive_managerArchiveImage> image_list, string id)
        {
            _name = name;
            _type = type;
            _doImageIndex = doImageIndex;
            _imageIndexPath = imageIndexPath;
            _dynamic = dynamic;
            _imagePath = imagePath;
            _elevation = elevation;
            _elevationSpecified = elevationSpecified;
            _timeInterval = time_interval;
            _timeIntervalSpecified = time_intervalSpecified;
            _defaultImage = default_image;
            _imageList = image_list;
            _id = id;
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "name")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "type")]
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "DoImageIndex")]
        public string DoImageIndex
        {
            get { return _doImageIndex; }
            set { _doImageIndex = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "ImageIndexPath")]
        public string ImageIndexPath
        {
            get { return _imageIndexPath; }
            set { _imageIndexPath = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "dynamic")]
        public string Dynamic
        {
            get { return _dynamic; }
            set { _dynamic = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "ImagePath")]
        public string ImagePath
        {
            get { return _imagePath; }
            set { _imagePath = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "elevation")]
        public double Elevation
        {
            get { return _elevation; }
            set
            {
                if (_elevation != value)
                {
                    _elevation = value;
                    _elevationSpecified = true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElevationSpecified
        {
            get { return _elevationSpecified; }
            set { _elevationSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "time_interval")]
        public double Time_interval
        {
            get { return _timeInterval; }
            set
            {
                if (_timeInterval != value)
                {
                    _timeInterval = value;
                    _timeIntervalSpecified = true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Time_intervalSpecified
        {
            get { return _timeIntervalSpecified; }
            set { _timeIntervalSpecified = value; }
        }

        [System.Xml.Serialization.XmlElementAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "default_image", 
            IsNullable = true)]
        public Raster_archive_managerArchiveDefault_image Default_image
        {
            get { return _defaultImage; }
            set { _defaultImage = value; }
        }

        [System.Xml.Serialization.XmlArrayAttribute(
            Form = System.Xml.Schema.XmlSchemaForm.Unqualified, 
            ElementName = "image_list")]
        [System.Xml.Serialization.XmlArrayItemAttribute(
            "image", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<Raster_archive_managerArchiveImage> Image_list
        {
            get { return _imageList; }
            set { _imageList = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }


    [System.SerializableAttribute()]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(
        AnonymousType = true,
        TypeName = "raster_archive_managerArchiveImage")]
    public class Raster_archive_managerArchiveImage
    {
        private string _alpha = null;
        private bool _hasTransparenceColor = false;
        private bool _hasTransparenceColorSpecified = false;
        private string _transparenceColor = null;
        private string _value = null;

        public Raster_archive_managerArchiveImage()
        {
        }

        public Raster_archive_managerArchiveImage(string alpha, bool has_transparence_color, bool has_transparence_colorSpecified, string transparence_color, string value)
        {
            _alpha = alpha;
            _hasTransparenceColor = has_transparence_color;
            _hasTransparenceColorSpecified = has_transparence_colorSpecified;
            _transparenceColor = transparence_color;
            _value = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "alpha")]
        public string Alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "has_transparence_color")]
        public bool Has_transparence_color
        {
            get { return _hasTransparenceColor; }
            set
            {
                if (_hasTransparenceColor != value)
                {
                    _hasTransparenceColor = value;
                    _hasTransparenceColorSpecified = true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Has_transparence_colorSpecified
        {
            get { return _hasTransparenceColorSpecified; }
            set { _hasTransparenceColorSpecified = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "transparence_color")]
        public string Transparence_color
        {
            get { return _transparenceColor; }
            set { _transparenceColor = value; }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }


    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(
        AnonymousType = true, 
        TypeName = "raster_archive_managerArchiveDefault_image")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    public class Raster_archive_managerArchiveDefault_image
    {
        private string _alpha = null;
        private string _hasTransparenceColor = null;
        private string _transparenceColor = null;
        private string _transparenceColorMin = null;
        private string _transparenceColorMax = null;
        private string _value = null;

        public Raster_archive_managerArchiveDefault_image()
        {
        }

        public Raster_archive_managerArchiveDefault_image(string alpha, string has_transparence_color, string transparence_color, string transparence_color_min, string transparence_color_max, string value)
        {
            _alpha = alpha;
            _hasTransparenceColor = has_transparence_color;
            _transparenceColor = transparence_color;
            _transparenceColorMin = transparence_color_min;
            _transparenceColorMax = transparence_color_max;
            _value = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "alpha")]
        public string Alpha
        {
            get { return _alpha; }
            set { _alpha = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "has_transparence_color")]
        public string Has_transparence_color
        {
            get { return _hasTransparenceColor; }
            set { _hasTransparenceColor = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "transparence_color")]
        public string Transparence_color
        {
            get { return _transparenceColor; }
            set { _transparenceColor = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "transparence_color_min")]
        public string Transparence_color_min
        {
            get { return _transparenceColorMin; }
            set { _transparenceColorMin = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(
            AttributeName = "transparence_color_max")]
        public string Transparence_color_max
        {
            get { return _transparenceColorMax; }
            set { _transparenceColorMax = value; }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }


    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(
        AnonymousType = true, 
        TypeName = "raster_archive_manager")]
    [System.Xml.Serialization.XmlRootAttribute(
        Namespace = "", 
        IsNullable = false, 
        ElementName = "raster_archive_manager")]
    public class Raster_archive_manager
    {
        private List<Raster_archive_managerArchive> _items;

        public Raster_archive_manager()
        {
        }

        public Raster_archive_manager(List<Raster_archive_managerArchive> items)
        {
            _items = items;
        }

        [System.Xml.Serialization.XmlElementAttribute(
            "archive", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public List<Raster_archive_managerArchive> Items
        {
            get { return _items; }
            set { _items = value; }
        }
    }

    public abstract class ResourceElement
    {
        protected Resource m_parentResource;
        protected Compressedfile m_compressed;
        protected List<Files> m_files;

        public abstract void Remove();
        public abstract void AddCompressedFileInfo(Guid compUUID, DateTime sourcetime, Int64 size);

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

        private static bool CompareResourceFiles(ResourceElement a, ResourceElement b)
        {
            CompareResult ret;
            CompareResourceFiles(a, b, out ret);
            return (ret == CompareResult.Equal);
        }

        private static bool CompareResourceFiles(ResourceElement a, ResourceElement b, out CompareResult res)
        {
            if (object.ReferenceEquals(a, b))
            {
                res = CompareResult.Equal;
                return true;
            }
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
            int same = 0;
            int newerCount = 0;
            int olderCount = 0;

            bool bFound;
            foreach (ResourceFile aa in af)
            {
                bFound = false;
                foreach (ResourceFile bb in bf)
                {
                    if (aa == bb)
                    {
                        ++same;
                        bFound = true;
                        break;
                    }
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
                if (!bFound)
                {
                    res = CompareResult.NotCompatible;
                    return false;
                }
            }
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

        public static bool operator ==(ResourceElement a, ResourceElement b)
        {
            return CompareResourceFiles(a, b);
        }

        public static bool operator !=(ResourceElement a, ResourceElement b)
        {
            return !(a == b);
        }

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

    public class RasterElement : ResourceElement
    {
        private ARSRasterElement_raster m_element;
        private ARSRaster m_parentARSResource;

        public RasterElement(ARSRasterElement_raster element, RasterResource parentResource)
        {
            m_element = element;
            m_compressed = m_element.Compressedfile;
            m_files = m_element.Files;
            m_parentARSResource = parentResource.ARSResource;
            m_parentResource = parentResource;
        }

        public override void Remove()
        {
            m_parentARSResource.element_raster.Remove(m_element);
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
            get { return ResourceType.Raster; }
        }

        public override MU.Rect Rect
        {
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

        public double GetMinSampleDistance()
        {
            if (m_element.pointPerMeterMax == 0.0)
            {
                throw new InvalidOperationException("m_element.pointPerMeterMax == 0");
            }
            
            return 1.0 / m_element.pointPerMeterMax;
        }
    }

    public class ResourceFile : ARS.File
    {
        private string m_path;

        private static bool IsSmallTimeDifference(DateTime a, DateTime b)
        {
            TimeSpan ts = a - b;
            double diff = Math.Abs(ts.TotalSeconds);
            return (diff < 3700);
        }

        public ResourceFile(ARS.File f)
        {
            this.localtime = f.localtime;
            this.localtimeSpecified = f.localtimeSpecified;
            this.sourcetime = f.sourcetime;
            this.size = f.size;
            this.name = f.name;
        }

        public string Path
        {
            set
            {
                m_path = value;
            }
            get
            {
                return m_path;
            }
        }
        public string FullRelativeName
        {
            get
            {
                return System.IO.Path.Combine(m_path, name);
            }
        }
        
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ResourceFile rf = obj as ResourceFile;
            if ((object)rf == null)
            {
                return false;
            }

            return CompareFileProperties(this, rf);
        }

        public bool Equals(ResourceFile p)
        {
            //If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            return CompareFileProperties(this, p);
        }

        public override int GetHashCode()
        {
            // Equal files have the same name, whatever the case.
            return FullRelativeName.ToLower().GetHashCode();
        }

        public static bool operator ==(ResourceFile a, ResourceFile b)
        {
            return CompareFileProperties(a, b);
        }

        public static bool operator !=(ResourceFile a, ResourceFile b)
        {
            return !(a == b);
        }

        public static bool operator <(ResourceFile a, ResourceFile b)
        {
            CompareResult ret;
            CompareFileProperties(a, b, out ret);
            return (ret == CompareResult.FirstIsOlder);
        }

        public static bool operator >(ResourceFile a, ResourceFile b)
        {
            CompareResult ret;
            CompareFileProperties(a, b, out ret);
            return (ret == CompareResult.FirstIsNewer);
        }

        private static bool CompareFileProperties(ResourceFile a, ResourceFile b)
        {
            CompareResult ret;
            return CompareFileProperties(a, b, out ret);
        }

        private static bool CompareFileProperties(ResourceFile a, ResourceFile b, out CompareResult res)
        {
            if (object.ReferenceEquals(a, b))
            {
                res = CompareResult.Equal;
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                res = CompareResult.NotComparable;
                return false;
            }

            if (a.FullRelativeName.ToLower() != b.FullRelativeName.ToLower())
            {
                res = CompareResult.NotCompatible;
                return false;
            }

            if (a.sourcetime != b.sourcetime && !IsSmallTimeDifference(a.sourcetime, b.sourcetime))
            {
                if (a.sourcetime < b.sourcetime)
                {
                    res = CompareResult.FirstIsOlder;
                }
                else
                {
                    res = CompareResult.FirstIsNewer;
                }

                return false;
            }

            if (a.localtimeSpecified && b.localtimeSpecified)
            {
                if (a.localtime != b.localtime && !IsSmallTimeDifference(a.localtime, b.localtime))
                {
                    if (a.localtime < b.localtime)
                    {
                        res = CompareResult.FirstIsOlder;
                    }
                    else
                    {
                        res = CompareResult.FirstIsNewer;
                    }

                    return false;
                }
            }

            if (a.size != b.size)
            {
                if (a.size < b.size)
                {
                    res = CompareResult.FirstIsSmaller;
                }
                else
                {
                    res = CompareResult.FirstIsBigger;
                }

                return false;
            }

            res = CompareResult.Equal;
            return true;
        }
    }

    public abstract class Resource
    {
        protected ARS.ARS m_parentARS;
        protected IList<ResourceElement> m_elements;

        public abstract ResourceType Type
        {
            get;
        }
        public abstract string Description
        { 
            get;
        }
        public abstract string UserDescription
        {
            get;
            set;
        }
        public abstract Guid UUID
        {
            get;
        }

        public abstract void Remove();

        public ARS.ARS ParentARS
        {
            get
            {
                return m_parentARS;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Resource r = obj as Resource;
            if ((object)r == null)
            {
                return false;
            }

            return (this.UUID == r.UUID);
        }

        public bool Equals(Resource p)
        {
            //If parameter is null return false:
            if ((object)p == null)
            {
                return false;
            }

            return (this.UUID == p.UUID);
        }

        public override int GetHashCode()
        {
            return UUID.GetHashCode();
        }

        public static bool operator ==(Resource a, Resource b)
        {
            // If both are null, or both are same instance, return true.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            // if contains uuid use it to compare
            if (a.UUID != Guid.Empty && b.UUID != Guid.Empty && a.UUID == b.UUID)
            {
                return true;
            }

            if (a.Elements.Count != b.Elements.Count)
            {
                return false;
            }

            bool found;
            foreach (ResourceElement ea in a.Elements)
            {
                found = false;
                foreach (ResourceElement eb in b.Elements)
                {
                    if (ea == eb)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    return false;
                }
            }

            return true;
        }

        public static bool operator !=(Resource a, Resource b)
        {
            return !(a == b);
        }

        public Int64 Size
        {
            get
            {
                Int64 size = 0;
                foreach (ResourceElement el in m_elements)
                {
                    size += el.Size;
                }
                return size;
            }
        }

        public Int64 CompressedSize
        {
            get
            {
                Int64 size = 0;
                foreach (ResourceElement el in m_elements)
                {
                    if (el.HasCompressedUUID)
                    {
                        size += el.CompressedSize;
                    }
                }
                return size;
            }
        }

        public IList<ResourceFile> Files
        {
            get
            {
                List<ResourceFile> list = new List<ResourceFile>();
                foreach (ResourceElement el in m_elements)
                {
                    list.AddRange(el.Files);
                }
                return list;
            }
        }

        public string SizeString
        {
            get
            {
                return ResourceManager.FormatByteSize(Size);
            }
        }

        public string CompressedSizeString
        {
            get
            {
                return ResourceManager.FormatByteSize(CompressedSize);
            }
        }

        public ManagedUtils.Rect Rect
        {
            get
            {
                ManagedUtils.Rect rect = ManagedUtils.Rect.InverseRect();
                foreach (ResourceElement el in m_elements)
                {
                    rect += el.Rect;
                }
                return rect;
            }
        }

        public IList<ResourceElement> Elements
        {
            get
            {
                return m_elements;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return (m_elements.Count == 0);
            }
        }

        public static bool ContainsCompatible(IList<Resource> list, Resource input)
        {
            bool compatibleByName = false;
            foreach (Resource r in list)
            {
                if (r.UUID == input.UUID)
                {
                    return true;
                }
                if (r.Type == input.Type)
                {
                    if (input.Files.Count == 0 || r.Files.Count == 0)
                    {
                        // there are no files on which heuristic
                        // compatibility search could be performed,
                        // so we suppose that compatibility is by name
                        if (input.Description.ToLower() == r.Description.ToLower())
                        {
                            compatibleByName = true;
                        }
                    }
                    else
                    {
                        if (input.Files.Count > r.Files.Count)
                        {
                            IList<ResourceFile> tmp1 = input.Files;
                            IList<ResourceFile> tmp2 = r.Files;
                            bool found = true;
                            foreach (ResourceFile f1 in tmp2)
                            {
                                bool found2 = false;
                                foreach (ResourceFile f11 in tmp1)
                                {
                                    if (f1.Path.ToLower() == f11.Path.ToLower())
                                    {
                                        found2 = true;
                                        break;
                                    }
                                }
                                if (!found2)
                                {
                                    found = false;
                                    break;
                                }
                            }
                            if (found)
                            {
                                if (input.Type == ResourceType.Vector)
                                {
                                    if (input.Description.ToLower() != r.Description.ToLower())
                                        continue;
                                }
                                return true;
                            }
                        }
                        else
                        {
                            IList<ResourceFile> tmp1 = r.Files;
                            IList<ResourceFile> tmp2 = input.Files;
                            bool found = true;
                            foreach (ResourceFile f1 in tmp2)
                            {
                                bool found2 = false;
                                foreach (ResourceFile f11 in tmp1)
                                {
                                    if (f1.Path.ToLower() == f11.Path.ToLower())
                                    {
                                        found2 = true;
                                        break;
                                    }
                                }
                                if (!found2)
                                {
                                    found = false;
                                    break;
                                }
                            }
                            if (found)
                            {
                                if (input.Type == ResourceType.Vector)
                                {
                                    if (input.Description.ToLower() != r.Description.ToLower())
                                        continue;
                                }
                                return true;
                            }
                        }
                    }
                }
            }
            return compatibleByName;
        }
    }

    public class RasterResource : Resource
    {
        private ARSRaster m_resource;

        public RasterResource(ARSRaster resource, ARS.ARS parentARS)
        {
            m_resource = resource;
            m_parentARS = parentARS;
            m_elements = new List<ResourceElement>();
            foreach (ARSRasterElement_raster element in m_resource.element_raster)
            {
                Elements.Add(new RasterElement(element, this));
            }
        }

        public override void Remove()
        {
            m_parentARS.raster.Remove(m_resource);
        }

        public override ResourceType Type
        {
            get
            {
                return ResourceType.Raster;
            }
        }

        public override string Description
        {
            get
            {
                return m_resource.description;
            }
        }

        public override string UserDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(m_resource.user_description))
                {
                    return m_resource.user_description;
                }
                return Description;
            }
            set
            {
                m_resource.user_description = value;
            }
        }

        public override Guid UUID
        {
            get
            {
                return new Guid(m_resource.UUID);
            }
        }

        public ARSRaster ARSResource
        {
            get
            {
                return m_resource;
            }
        }

        public bool IsEqualTo(Raster_archive_managerArchive rama)
        {
            if (string.IsNullOrEmpty(rama.Name) != string.IsNullOrEmpty(this.Description))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(rama.Name) && !string.IsNullOrEmpty(this.Description))
            {
                if (rama.Name.ToLower() != this.Description.ToLower())
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class VectorResource : Resource
    {
        private ARSVector m_resource;

        public VectorResource(ARSVector resource, ARS.ARS parentARS)
        {
            m_resource = resource;
            m_parentARS = parentARS;
            m_elements = new List<ResourceElement>();
            foreach (ARSVectorElement_vector element in m_resource.element_vector)
            {
                Elements.Add(new VectorElement(element, this));
            }
        }

        public override void Remove()
        {
            m_parentARS.vector.Remove(m_resource);
        }

        public override ResourceType Type
        {
            get
            {
                return ResourceType.Vector;
            }
        }

        public override string Description
        {
            get
            {
                return m_resource.description;
            }
        }

        public override string UserDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(m_resource.user_description))
                {
                    return m_resource.user_description;
                }
                return Description;
            }
            set
            {
                m_resource.user_description = value;
            }
        }

        public override Guid UUID
        {
            get
            {
                return new Guid(m_resource.UUID);
            }
        }

        public ARSVector ARSResource
        {
            get
            {
                return m_resource;
            }
        }
    }

    public class ModelResource : Resource
    {
        private ARSModel m_resource;

        public ModelResource(ARSModel resource, ARS.ARS parentARS)
        {
            m_resource = resource;
            m_parentARS = parentARS;
            m_elements = new List<ResourceElement>();
            foreach (ARSModelElement_model element in m_resource.element_model)
            {
                Elements.Add(new ModelElement(element, this));
            }
        }

        public override void Remove()
        {
            m_parentARS.Model.Remove(m_resource);
        }

        public override ResourceType Type
        {
            get
            {
                return ResourceType.Model;
            }
        }

        public override string Description
        {
            get
            {
                return m_resource.description;
            }
        }

        public override string UserDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(m_resource.user_description))
                {
                    return m_resource.user_description;
                }
                return Description;
            }
            set
            {
                m_resource.user_description = value;
            }
        }

        public override Guid UUID
        {
            get
            {
                return new Guid(m_resource.UUID);
            }
        }

        public ARSModel ARSResource
        {
            get
            {
                return m_resource;
            }
        }
    }
}

namespace Licensing
{
    internal enum ActivationError
    {
        Ok,
        OkNeedsManualOperations,
        NoRemainingActivations = 2,
        InvalidLicenseStatus = 3,
        InvalidActivationData = 4,
        NoRemainingDeactivations = 5,
        DeactivatedInstallation = 6,
        InvalidInstallationID = 7,
    }

    internal enum AuthorizationStatus
    {
        AuthorizationOk = 0,
        isNotAutorized = 1,
        isExpired = 2,
        requiresOlderVersion = 3
    }
}
