/*
 * Wraps a KML Style element and keeps a LineStyleNode for its LineStyle child; other child
 * elements are ignored.
 */
using System.Xml;


namespace Kml {
    /// <summary>
    /// Represents a _style_ node in the kml document
    /// </summary>
    public class StyleNode : FeatureNode {
        private LineStyleNode m_lineStyle;

        public StyleNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {
            foreach (XmlNode temp in xml.ChildNodes) {
                XmlElement child = temp as XmlElement;
                if (child == null) continue;

                // When several LineStyle children exist, the last one replaces earlier wrappers;
                // with none, m_lineStyle stays null.
                switch (child.Name) {
                    case KmlUtils.lineStyle:
                        m_lineStyle = new LineStyleNode(child, doc);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
