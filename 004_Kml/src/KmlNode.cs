/*
 * Wraps the root kml element and tracks the single feature it holds. One constructor builds a new
 * root with namespace attributes for an empty document. The other accepts an existing root,
 * records warnings for unknown namespaces or names, and adopts the first child element that
 * FeatureNode.TryCreate accepts.
 */
using System.Xml;

namespace Kml {
    /// <summary>
    /// Represents a the kml node in kml documents
    /// </summary>
    public class KmlNode {
        protected XmlElement m_xml;
        private FeatureNode m_feature;
        private KmlDocument m_document;

        /// <summary>
        /// Setting a feature detaches the old feature's element and appends the new one, so the
        /// root holds at most one tracked feature element; null just removes the current one.
        /// </summary>
        public FeatureNode Feature {
            get { return m_feature; }
            set {
                if (m_feature != null) { m_xml.RemoveChild(m_feature.XmlElement); }
                m_feature = value;
                if (m_feature != null) { m_xml.AppendChild(m_feature.XmlElement); } }
        }

        /// <summary>
        /// This constructor is used only in KmlDocument
        /// </summary>
        public KmlNode(XmlDocument doc, KmlDocument kmldoc) {
            // Creates the root and appends it to the document, so the XmlDocument must not already
            // have a root element.
            XmlElement ele = doc.CreateElement(KmlUtils.kml, KmlUtils.kmlnsURI);
            // set the extensions
            ele.SetAttribute(KmlUtils.kmlextns, KmlUtils.kmlextnsURI);
            ele.SetAttribute(KmlUtils.kmlns, KmlUtils.kmlnsURI);
            ele.SetAttribute(KmlUtils.atomns, KmlUtils.atomnsURI);
            // initialize members
            m_document = kmldoc;
            m_xml = ele;
            // append the kml node to the general doc
            doc.AppendChild(ele);
        }

        public KmlNode(XmlElement xml, KmlDocument doc) {
            // The namespace is checked against 2.2 and the three legacy URIs; a mismatch only
            // warns and parsing continues.
            bool supportedVersion = xml.NamespaceURI == KmlUtils.kmlnsURI;
            supportedVersion |= xml.NamespaceURI == KmlUtils.kmlnsOLDURI20;
            supportedVersion |= xml.NamespaceURI == KmlUtils.kmlnsOLDURI21;
            supportedVersion |= xml.NamespaceURI == KmlUtils.kmlnsOLDURI22;
            if (!supportedVersion) {
                Warnings.AddWarning("Unsupported/unknown KML version, trying anyway");
            }

            if (xml.Name != KmlUtils.kml) {
                Warnings.AddWarning("wrong element assigned");
            }

            //parse kml
            m_document = doc;
            m_xml = xml;
            // Text, comment and other non-element children are skipped. The first recognised
            // feature ends the scan, and later features are not wrapped.
            foreach (XmlNode temp in xml.ChildNodes) {
                XmlElement child = temp as XmlElement;
                if (child == null) continue;

                m_feature = FeatureNode.TryCreate(child, doc);
                if (m_feature != null) break;
            }
        }
    }
}
