/*
 * Wraps a Polygon by reading its outerBoundaryIs/LinearRing path into a LinearRingNode. Only the
 * outer boundary is read. Create nests the given ring inside a new outerBoundaryIs element and
 * then runs the same parsing constructor.
 */
using System;
using System.Xml;
using DebugHelpers;

namespace Kml
{
    public class PolygonNode : GeometryNode
    {
        LinearRingNode m_outerBoundary;
        public LinearRingNode OuterBoundary
        {
            get
            {
                return m_outerBoundary;
            }
        }

        public PolygonNode(XmlElement xml, KmlDocument doc) : base(xml, doc)
        {
            //A polygon is a surface that is bounded by an outer boundary and an
            //arbitrary number of inner boundaries.
            XmlNode outerBoundary = m_document.FindNodeAtFirstLevel(m_xml, "outerBoundaryIs");
            // When either the boundary or its ring is missing, the constructor stops at an
            // assertion. TryCreate then yields null for the polygon.
            DebugHelper.Assert<ArgumentException>(outerBoundary != null, "Polygon must have exactly one outer boundary node");
            
            XmlElement ring = outerBoundary as XmlElement;
            XmlNode linearRing = m_document.FindNodeAtFirstLevel(ring, "LinearRing");
            DebugHelper.Assert<ArgumentException>(linearRing != null, "Outer boundary node must have exactly one LinearRing");
            
            XmlElement linearRingEl = linearRing as XmlElement;
            // The ring wrapper applies its own checks: coordinates present and at least one tuple.
            m_outerBoundary = new LinearRingNode(linearRingEl, doc);
        }

        /// <summary>
        /// The Polygon and outerBoundaryIs elements are created in the KML 2.2 namespace.
        /// </summary>
        public static PolygonNode Create(KmlDocument document, string id, LinearRingNode outerBoundary)
        {
            XmlElement xml = document.XmlDocument.CreateElement("Polygon", "http://www.opengis.net/kml/2.2");
            XmlElement outerBoundaryEl = document.XmlDocument.CreateElement("outerBoundaryIs", "http://www.opengis.net/kml/2.2");
            xml.AppendChild(outerBoundaryEl);
            // The ring is moved in before construction so the constructor finds it.
            outerBoundaryEl.AppendChild(outerBoundary.XmlElement);

            PolygonNode node = new PolygonNode(xml, document);
            node.Id = id;

            return node;
        }
    }
}
