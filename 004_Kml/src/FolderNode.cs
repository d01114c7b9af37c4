/*
 * Builds and wraps a KML Folder element; as a ContainerNode it tracks the feature children of that
 * element.
 */
using System.Xml;

namespace Kml {
    /// <summary>
    /// Represents the &lt;Folder&gt; kml element
    /// </summary>
    public class FolderNode : ContainerNode {
        /// <summary>
        /// The element is created with no parent, so the caller must place it, for example with a
        /// container's AppendChild; it starts with no features.
        /// </summary>
        public static FolderNode Create(KmlDocument document,
                                        string name,
                                        string id,
                                        string description) {
            XmlElement folder = document.XmlDocument.CreateElement(KmlUtils.folder, KmlUtils.kmlnsURI);
            FolderNode node = new FolderNode(folder, document);
            node.Description = description;
            node.Id = id;
            node.Name = name;
            return node;
        }

        public FolderNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {
        }
    }
}
