/*
 * Wraps a KML LineStyle element and keeps its color and colorMode text both in fields and in child
 * elements of that element. Each property setter updates its field and then writes the same value
 * into the XML through the document, so the two copies hold the same text.
 */
using System.Xml;
using System.Drawing;

namespace Kml {
    /// <summary>
    /// Represents the &lt;LineStyle&gt; in kml
    /// </summary>
    public class LineStyleNode : ObjectNode {
        private string m_color;
        private string m_colorMode;

        private string Color {
            get { return m_color; }
            set { m_color = value; m_document.CreateOrUpdateChildDataSection(m_xml, KmlUtils.kmlnsURI, KmlUtils.color, value); }
        }

        private string ColorMode {
            get { return m_colorMode; }
            set { m_colorMode = value; m_document.CreateOrUpdateChildDataSection(m_xml, KmlUtils.kmlnsURI, KmlUtils.colorMode, value); }
        }

        public static LineStyleNode Create(KmlDocument document, string color, string id) {
            System.Xml.XmlElement node = document.XmlDocument.CreateElement(KmlUtils.lineStyle, KmlUtils.kmlnsURI);
            LineStyleNode n = new LineStyleNode(node, document);
            n.Id = id;
            n.Color = color;
            // New styles always get colorMode normal; the color text is stored as given, with no
            // format check.
            n.ColorMode = KmlUtils.normal;
            return n;
        }

        /// <summary>
        /// Reading through the private setters also writes each value found back into the XML via
        /// CreateOrUpdateChildDataSection; with repeated color children, the field ends up with the
        /// last one's text.
        /// </summary>
        public LineStyleNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {

            foreach (XmlNode temp in xml.ChildNodes) {
                XmlElement child = temp as XmlElement;
                if (child == null) continue;

                switch (child.Name) {
                    case KmlUtils.color:
                        Color = child.InnerText;
                        break;
                    case KmlUtils.colorMode:
                        ColorMode = child.InnerText;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
