/*
 * Wraps a ScreenOverlay feature with no behaviour beyond the base.
 */
using System.Xml;

namespace Kml
{
    class ScreenOverlayNode : FeatureNode
    {
        public ScreenOverlayNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {

        }
    }
}
