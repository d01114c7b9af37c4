/*
 * Defines the same fix kinds for the GPX 1.1 namespace, as a separate type bound to that
 * namespace.
 */
namespace gpx11 {
    /// <remarks/>
    [
    System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42"),
    System.SerializableAttribute(),
    System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.topografix.com/GPX/1/1")
    ]
    public enum fixType {
        
        /// <summary>
        /// As the first member, none has value 0 and is the enum's default.
        /// </summary>
        none,
        
        [System.Xml.Serialization.XmlEnumAttribute("2d")]
        Item2d,
        
        [System.Xml.Serialization.XmlEnumAttribute("3d")]
        Item3d,
        
        dgps,
        
        pps,
    }
}
