/*
 * Builds and wraps a KML Document element; as a ContainerNode it tracks the feature children of
 * that element.
 */
using System.Xml;

namespace Kml {
    /// <summary>
    /// Represents the &lt;Document&gt; kml element
    /// </summary>
    public class DocumentNode : ContainerNode {
        /// <summary>
        /// The new element is created in the KML namespace but has no parent, so the caller must
        /// add it to the tree; it starts empty, so the base constructor finds no features.
        /// </summary>
        public static DocumentNode Create(KmlDocument document,
                                          string name,
                                          string id,
                                          string description) {
            XmlElement doc = document.XmlDocument.CreateElement(KmlUtils.document, KmlUtils.kmlnsURI);
            DocumentNode node = new DocumentNode(doc, document);
            node.Description = description;
            node.Id = id;
            node.Name = name;
            return node;
        }

        public DocumentNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {
        }
    }
}
