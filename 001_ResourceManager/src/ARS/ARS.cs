/*
 * Maps the scene's ARS.xml catalogue onto plain classes for XmlSerializer. The root holds one list
 * per resource kind, and each resource holds its elements. Raster, vector and model elements each
 * carry a Georef extent, a Compressedfile entry and groups of Files. List fields marked XmlElement
 * are read and written as repeated sibling elements with no wrapper element. XmlAttribute fields
 * map to attributes of the same name, and unmarked object fields such as Georef, Compressedfile
 * and temat map to child elements named after the field.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ARS
{
    /// <summary>
    /// The scene's resource catalogue, file ARS.xml: resources by kind, each with its elements and
    /// their files.
    /// </summary>
    [XmlRoot("ARS", Namespace = "", IsNullable = false)]
    public class ARS
    {
        /// <summary>
        /// Each &lt;globalgrid&gt; child of the root becomes one entry. The other kind lists below
        /// work the same way, keyed by the exact, case-sensitive element name, so model resources
        /// are read only from &lt;Model&gt;.
        /// </summary>
        [XmlElement("globalgrid")]
        public List<ARSGlobalgrid> globalgrid;
        [XmlElement("image")]
        public List<ARSImage> image;
        [XmlElement("location")]
        public List<ARSLocation> location;
        [XmlElement("Model")]
        public List<ARSModel> Model;
        [XmlElement("raster")]
        public List<ARSRaster> raster;
        [XmlElement("vector")]
        public List<ARSVector> vector;
        /// <summary>
        /// An int attribute; when it is absent on load, the field keeps its default of 0.
        /// </summary>
        [XmlAttribute]
        public int version;
        [XmlAttribute]
        public string author;
    }

    public class ARSGlobalgrid
    {
        [XmlElement("element_globalgrid")]
        public List<ARSGlobalgridElement_globalgrid> element_globalgrid;
        /// <summary>
        /// Kept as text here; the resource wrappers parse it with new Guid on each read, so it must
        /// hold a value Guid accepts.
        /// </summary>
        [XmlAttribute]
        public string UUID;
        [XmlAttribute]
        public string description;
    }

    public class ARSGlobalgridElement_globalgrid
    {
    }

    public class ARSImage
    {
        [XmlElement("element_image")]
        public List<ARSImageElement_image> element_image;
        [XmlAttribute]
        public string UUID;
        [XmlAttribute]
        public string description;
    }

    public class ARSImageElement_image
    {
    }

    public class ARSLocation
    {
        [XmlElement("element_location")]
        public List<ARSLocationElement_location> element_location;
        [XmlAttribute]
        public string UUID;
        [XmlAttribute]
        public string description;
    }

    public class ARSLocationElement_location
    {
    }

    public class ARSModel
    {
        [XmlElement("element_model")]
        public List<ARSModelElement_model> element_model;
        [XmlAttribute]
        public string UUID;
        [XmlAttribute]
        public string description;
        [XmlAttribute]
        public string user_description;
    }

    public class ARSModelElement_model
    {
        /// <summary>
        /// Serialized as a child element named Georef, since no attribute gives it another name;
        /// the same holds for Compressedfile.
        /// </summary>
        public Georef Georef;
        public Compressedfile Compressedfile;
        [XmlElement("Files")]
        public List<Files> Files;
        [XmlAttribute]
        public int levelMin;
        [XmlAttribute]
        public int levelMax;
        [XmlAttribute]
        public double pointPerMeterMax;
    }

    public class ARSRaster
    {
        [XmlElement("element_raster")]
        public List<ARSRasterElement_raster> element_raster;
        [XmlAttribute]
        public string UUID;
        [XmlAttribute]
        public string description;
        [XmlAttribute]
        public string user_description;
    }

    public class ARSRasterElement_raster
    {
        public Georef Georef;
        public Compressedfile Compressedfile;
        [XmlElement("Files")]
        public List<Files> Files;
        [XmlAttribute]
        public uint bands;
        [XmlAttribute]
        public double resolutionX;
        [XmlAttribute]
        public double resolutionY;
    }

    public class ARSVector
    {
        [XmlElement("element_vector")]
        public List<ARSVectorElement_vector> element_vector;
        [XmlAttribute]
        public string UUID;
        [XmlAttribute]
        public string description;
        [XmlAttribute]
        public string user_description;
    }

    public class ARSVectorElement_vector
    {
        public Georef Georef;
        public Compressedfile Compressedfile;
        [XmlElement("Files")]
        public List<Files> Files;
        /// <summary>
        /// Maps to a child element named temat, as no attribute renames it.
        /// </summary>
        public ARSVectorElement_vectorTemat temat;
    }

    /// <summary>
    /// The thematic field of a vector layer and its values.
    /// </summary>
    public class ARSVectorElement_vectorTemat
    {
        /// <summary>
        /// Each value is a separate &lt;value&gt; child element with text content, not one
        /// delimited attribute.
        /// </summary>
        [XmlElement("value")]
        public List<string> value;
        [XmlAttribute]
        public string field;
    }

    /// <summary>
    /// Extent of an element in scene coordinates.
    /// </summary>
    public class Georef
    {
        [XmlAttribute]
        public string EPSG;
        [XmlAttribute]
        public double left;
        [XmlAttribute]
        public double top;
        [XmlAttribute]
        public double right;
        [XmlAttribute]
        public double bottom;
    }

    /// <summary>
    /// The zip fragment of an element: &lt;UUID&gt;.zip, its source time and size.
    /// </summary>
    public class Compressedfile
    {
        [XmlAttribute]
        public string UUID;
        [XmlAttribute]
        public DateTime sourcetime;
        [XmlAttribute]
        public long size;
    }

    /// <summary>
    /// A group of files in one folder, relative to the scene folder.
    /// </summary>
    public class Files
    {
        /// <summary>
        /// Repeated &lt;File&gt; children sit directly under &lt;Files&gt;, and the path attribute
        /// on that same element names the folder they share.
        /// </summary>
        [XmlElement("File")]
        public List<File> File;
        [XmlAttribute]
        public string path;
    }

    public class File
    {
        [XmlAttribute]
        public string name;
        [XmlAttribute]
        public long size;
        [XmlAttribute]
        public DateTime localtime;
        /// <summary>
        /// Follows the XmlSerializer Specified convention: localtime is written only when this is
        /// true, and on load it is set true when the attribute is present, so a file without one
        /// keeps localtime at its default DateTime.
        /// </summary>
        [XmlIgnore]
        public bool localtimeSpecified;
        /// <summary>
        /// Unlike localtime, sourcetime has no Specified partner, so it is always written, as
        /// DateTime.MinValue if never set.
        /// </summary>
        [XmlAttribute]
        public DateTime sourcetime;
    }
}
