/*
 * Wraps a KML Point geometry whose coordinates the base class has already read into m_coordinates;
 * the constructor asserts there is exactly one tuple.
 */
using System;

using System.Xml;

using DebugHelpers;

namespace Kml {
    /// <summary>
    /// Represents the &lt;Point&gt; node
    /// </summary>
    public class PointNode : BaseGeometryNode {
        public PointNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {
            DebugHelper.Assert<ArgumentException>(m_coordinates.Length == 1, "More than 1 touple of coordinates: not a point");
        }

        /// <summary>
        /// The coordinates element is appended before construction so the base constructor can read
        /// it; Id and AltitudeMode are set afterwards through inherited properties.
        /// </summary>
        public static PointNode Create(KmlDocument document, string id, CoordinatesNode coordinates, AltitudeMode mode) {
            XmlElement e = document.XmlDocument.CreateElement(KmlUtils.point, KmlUtils.kmlnsURI);
            e.AppendChild(coordinates.XmlElement);
            PointNode n = new PointNode(e, document);
            n.Id = id;
            n.AltitudeMode = mode;
            return n;
        }
    }
}
