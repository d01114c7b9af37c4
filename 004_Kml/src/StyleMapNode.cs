/*
 * Wraps a StyleMap as a feature with no added behaviour.
 */
using System.Xml;

namespace Kml
{
    public class StyleMapNode : FeatureNode
    {
        public StyleMapNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {
        }
    }
}
