/*
 * Wraps a tour element as a feature, with no behavior beyond FeatureNode.
 */
using System.Xml;

namespace Kml
{
    class gxTourNode : FeatureNode {
        public gxTourNode(XmlElement xml, KmlDocument doc) : base(xml, doc) {
        }
    }
}
