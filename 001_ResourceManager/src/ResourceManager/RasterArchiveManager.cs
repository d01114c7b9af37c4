using System;
using System.Collections.Generic;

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
}
