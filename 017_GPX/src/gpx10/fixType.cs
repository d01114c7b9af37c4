/*
 * Defines the GPS fix kinds that XmlSerializer reads and writes in the GPX 1.0 namespace.
 */
namespace gpx10 {
    /// <remarks/>
    [
    System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42"),
    System.SerializableAttribute(),
    System.Xml.Serialization.XmlTypeAttribute(
        Namespace="http://www.topografix.com/GPX/1/0")
    ]
    public enum fixType {
        none,
        
        /// <summary>
        /// Identifiers cannot begin with a digit, so the XML text 2d and 3d maps to these renamed
        /// members.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("2d")]
        Item2d,
        
        [System.Xml.Serialization.XmlEnumAttribute("3d")]
        Item3d,
        
        dgps,
        
        pps,
    }
}
