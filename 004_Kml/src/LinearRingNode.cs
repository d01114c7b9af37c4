/*
 * Wraps a LinearRing geometry, a closed line of coordinates, and requires at least one coordinate
 * tuple beyond what the base geometry checks. Create assembles the element and reuses the parsing
 * constructor, then applies id and altitude mode.
 */
using System;
using System.Xml;
using Geometry;
using DebugHelpers;

namespace Kml
{
    public class LinearRingNode : BaseGeometryNode
    {
        public LinearRingNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {
            // Runs after the base constructor, which has already asserted that coordinates exist.
            DebugHelper.Assert<ArgumentException>(m_coordinates.Length > 0, "No touples of coordinates: not a LinearRing");
        }
        
        public static LinearRingNode Create(KmlDocument document, string id, CoordinatesNode coordinates, AltitudeMode mode)
        {
            XmlElement newNode = document.XmlDocument.CreateElement("LinearRing", "http://www.opengis.net/kml/2.2");
            // Coordinates are moved in before construction so the base constructor finds them.
            newNode.AppendChild(coordinates.XmlElement);
            LinearRingNode node = new LinearRingNode(newNode, document);
            node.Id = id;
            // The setter writes an altitudeMode child into the new element, so the XML matches the
            // mode.
            node.AltitudeMode = mode;
            return node;
        }
    }
}
