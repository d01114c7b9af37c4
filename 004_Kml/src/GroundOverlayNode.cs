/*
 * Wraps a GroundOverlay feature, an image laid over a box on the earth. Parsing requires an Icon
 * child and a LatLonBox child and reads an optional drawOrder. Create builds the element tree
 * first and then runs the same parsing constructor on it, so built and loaded overlays go through
 * one path.
 */
using System;
using System.Xml;
using DebugHelpers;
using Geometry;
using System.Globalization;

namespace Kml
{
    public class GroundOverlayNode : FeatureNode
    {
        /// <summary>
        /// The icon that will be overlayed to the map. 
        /// </summary>
        IconNode m_icon;

        /// <summary>
        /// The box that defines the position of the icon on the earth
        /// </summary>
        LatLonBoxNode m_latLonBox;

        /// <summary>
        /// Stays 0 when the element has no drawOrder child.
        /// </summary>
        int m_drawOrder;

        public IconNode Icon
        {
            get { return m_icon; }
        }

        public LatLonBoxNode Box
        {
            get { return m_latLonBox; }
        }

        public int DrawOrder
        {
            get
            {
                return m_drawOrder;
            }
        }

        public GroundOverlayNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {
            XmlNode icon = m_document.FindNodeAtFirstLevel(m_xml, "Icon");
            // Either child missing stops construction here, before any wrapper is built.
            DebugHelper.Assert<ArgumentException>(icon != null, "Requires exactly 1 icon");
            m_icon = new IconNode(icon as XmlElement, doc);

            XmlNode latLonBox = m_document.FindNodeAtFirstLevel(m_xml, "LatLonBox");
            DebugHelper.Assert<ArgumentException>(latLonBox != null, "Requires exactly 1 latLonBox");
            m_latLonBox = new LatLonBoxNode(latLonBox as XmlElement, doc);

            //The drawOrder tag is optional
            XmlNode draworder = m_document.FindNodeAtFirstLevel(m_xml, "drawOrder");
            if (draworder != null)
            {
                // Reads the first child node's text with the current culture, so text such as "3"
                // gives 3.
                m_drawOrder = int.Parse(draworder.ChildNodes[0].InnerText);
            }
        }

        public static GroundOverlayNode Create(KmlDocument document, string id, IconNode photo, LatLonBoxNode latLonBox, int drawOrder)
        {
            // The drawOrder value is written with the invariant culture so that the parsing
            // constructor reads it back.
            XmlElement newNode = document.XmlDocument.CreateElement("GroundOverlay", "http://www.opengis.net/kml/2.2");
            XmlElement drawOrderElement = document.XmlDocument.CreateElement("drawOrder", "http://www.opengis.net/kml/2.2");
            drawOrderElement.InnerText = drawOrder.ToString(CultureInfo.InvariantCulture);
            newNode.AppendChild(drawOrderElement);
            // Appending moves the icon and box elements out of any parent they had into this
            // overlay.
            newNode.AppendChild(photo.XmlElement);
            newNode.AppendChild(latLonBox.XmlElement);
            // Construction runs the parsing path, so photo and latLonBox must wrap Icon and
            // LatLonBox elements, or the assertions fire.
            GroundOverlayNode node = new GroundOverlayNode(newNode, document);
            node.Id = id;
            // Mirrors the value already parsed from the element just built.
            node.m_drawOrder = drawOrder;
            return node;
        }
    }
}
