/*
 * Maps a GPX 1.0 document onto classes for System.Xml.Serialization. Public fields without
 * attributes become child elements in declaration order, and the [XmlAttribute] ones become
 * attributes. Each bool field ending in Specified is ignored as XML and follows the serializer's
 * convention: the optional value beside it is written only when the flag is true, and the flag is
 * set on reading when the element is present. Nested classes follow the document tree, from gpx
 * through waypoints, routes and tracks down to their points.
 */
namespace gpx10 {
    using System.Xml.Serialization;

    /// <summary>
    /// The GPX 1.0 document (XML namespace http://www.topografix.com/GPX/1/0): the members that the
    /// GPX wrappers read and write, in the order of the schema.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.topografix.com/GPX/1/0")]
    [XmlRoot("gpx", Namespace="http://www.topografix.com/GPX/1/0", IsNullable=false)]
    public partial class gpx {
        public string name;
        public string desc;
        public string author;
        [XmlElement(DataType="anyURI")]
        public string url;
        /// <summary>
        /// A DateTime can't be null, so timeSpecified alone decides whether the time element is
        /// written.
        /// </summary>
        public System.DateTime time;
        [XmlIgnore]
        public bool timeSpecified;
        /// <summary>
        /// A plain XmlElement on an array writes each waypoint as a repeated wpt element with no
        /// wrapper, unlike trkseg below.
        /// </summary>
        [XmlElement("wpt")]
        public gpxWpt[] wpt;
        [XmlElement("rte")]
        public gpxRte[] rte;
        [XmlElement("trk")]
        public gpxTrk[] trk;
        /// <summary>
        /// New documents get "1.0" here unless the caller changes it, and reading overwrites it
        /// with the file's value.
        /// </summary>
        [XmlAttribute]
        public string version = "1.0";
        [XmlAttribute]
        public string creator;
    }

    [XmlType(AnonymousType=true, Namespace="http://www.topografix.com/GPX/1/0")]
    public partial class gpxWpt {
        /// <summary>
        /// decimal keeps the digits from the text without binary rounding; eleSpecified says
        /// whether an elevation was present.
        /// </summary>
        public decimal ele;
        [XmlIgnore]
        public bool eleSpecified;
        public System.DateTime time;
        [XmlIgnore]
        public bool timeSpecified;
        public string name;
        public string desc;
        public string sym;
        /// <summary>
        /// Elements that no other member matches are collected here, so they are written back when
        /// the object is serialized again.
        /// </summary>
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any;
        [XmlAttribute]
        public decimal lat;
        [XmlAttribute]
        public decimal lon;
    }

    [XmlType(AnonymousType=true, Namespace="http://www.topografix.com/GPX/1/0")]
    public partial class gpxRte {
        public string name;
        public string desc;
        [XmlElement("rtept")]
        public gpxRteRtept[] rtept;
    }

    [XmlType(AnonymousType=true, Namespace="http://www.topografix.com/GPX/1/0")]
    public partial class gpxRteRtept {
        public decimal ele;
        [XmlIgnore]
        public bool eleSpecified;
        public System.DateTime time;
        [XmlIgnore]
        public bool timeSpecified;
        public string name;
        public string desc;
        [XmlAttribute]
        public decimal lat;
        [XmlAttribute]
        public decimal lon;
    }

    /// <summary>
    /// One track; its points are held as a single segment.
    /// </summary>
    [XmlType(AnonymousType=true, Namespace="http://www.topografix.com/GPX/1/0")]
    public partial class gpxTrk {
        public string name;
        public string desc;
        [XmlAnyElement]
        public System.Xml.XmlElement[] Any;
        /// <summary>
        /// XmlArray wraps all points in one trkseg element, with each point as a trkpt child.
        /// </summary>
        [XmlArray("trkseg")]
        [XmlArrayItem("trkpt", IsNullable=false)]
        public gpxTrkTrksegTrkpt[] trkseg;
    }

    [XmlType(AnonymousType=true, Namespace="http://www.topografix.com/GPX/1/0")]
    public partial class gpxTrkTrksegTrkpt {
        public decimal ele;
        [XmlIgnore]
        public bool eleSpecified;
        public System.DateTime time;
        [XmlIgnore]
        public bool timeSpecified;
        public string name;
        public string desc;
        [XmlAttribute]
        public decimal lat;
        [XmlAttribute]
        public decimal lon;
    }
}
