using System.Xml;

namespace Kml
{
    /// <summary>
    /// Represents a Feature that allows a KML client access to user-specified links that update KML Documents.
    /// </summary>
    class NetworkLinkNode : FeatureNode {
        /// <summary>
        /// Only carries the common feature data; the links it holds are not followed here.
        /// </summary>
        public NetworkLinkNode(XmlElement xml, KmlDocument doc) : base(xml, doc) {
        }
    }
}
