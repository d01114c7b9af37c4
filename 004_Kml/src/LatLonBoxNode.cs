/*
 * Wraps a KML LatLonBox element and reads its four edges into a RectGeo when constructed. The
 * static Create methods build the element with north, south, east, west and rotation children,
 * then hand it to the same constructor. Numbers are written and parsed with the invariant culture,
 * so the text round-trips whatever the machine locale.
 */
using Geometry;
using System;
using System.Globalization;

using System.Xml;

using DebugHelpers;

namespace Kml {
    /// <summary>
    /// Represents the &lt;LatLonBox&gt; Kml node.
    /// </summary>
    public class LatLonBoxNode : FeatureNode {
        /// <summary>
        /// The rectangle of the LatLonBox
        /// </summary>
        private RectGeo m_rect;

        public LatLonBoxNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {
            // The name is compared with the unprefixed LatLonBox, and Check then asserts that all
            // four edge children exist before they are parsed.
            DebugHelpers.DebugHelper.Assert<ArgumentException>(xml.Name == KmlUtils.latLonBox, "Wrong element assigned!");
            Check(xml);

            // FindNodeAtFirstLevel looks only at direct children and gives null for a missing one,
            // which is why Check runs before these lines.
            double north = double.Parse(m_document.FindNodeAtFirstLevel(xml, KmlUtils.north).InnerText, CultureInfo.InvariantCulture);
            double south = double.Parse(m_document.FindNodeAtFirstLevel(xml, KmlUtils.south).InnerText, CultureInfo.InvariantCulture);
            double east = double.Parse(m_document.FindNodeAtFirstLevel(xml, KmlUtils.east).InnerText, CultureInfo.InvariantCulture);
            double west = double.Parse(m_document.FindNodeAtFirstLevel(xml, KmlUtils.west).InnerText, CultureInfo.InvariantCulture);

            // RectGeo receives west, north, east, south in that argument order, not the order read
            // above; rotation is not read into the rectangle.
            m_rect = new Geometry.RectGeo(west, north, east, south);
        }

        private void Check(XmlElement e) {
            DebugHelpers.DebugHelper.Assert<ArgumentException>((
                (m_document.FindNodeAtFirstLevel(e, KmlUtils.north) != null) &&
                (m_document.FindNodeAtFirstLevel(e, KmlUtils.south) != null) &&
                (m_document.FindNodeAtFirstLevel(e, KmlUtils.east) != null) &&
                (m_document.FindNodeAtFirstLevel(e, KmlUtils.west) != null)), "Missing children: element is incomplete");
        }

        /// <summary>
        /// Gets the rectangle of the LatLonBox
        /// </summary>
        public RectGeo Rect {
            get {
                return m_rect;
            }
        }

        /// <summary>
        /// This overload writes a rotation of 0.
        /// </summary>
        public static LatLonBoxNode Create(KmlDocument document, double north, double south, double east, double west) {
            return Create(document, north, south, east, west, 0d);
        }

        public static LatLonBoxNode Create(KmlDocument document, double north, double south, double east, double west, double rotation) {
            System.Xml.XmlElement llb = document.XmlDocument.CreateElement(KmlUtils.latLonBox, KmlUtils.kmlnsURI);
            XmlElement xnorth = document.XmlDocument.CreateElement(KmlUtils.north, KmlUtils.kmlnsURI);
            XmlElement xsouth = document.XmlDocument.CreateElement(KmlUtils.south, KmlUtils.kmlnsURI);
            XmlElement xeast = document.XmlDocument.CreateElement(KmlUtils.east, KmlUtils.kmlnsURI);
            XmlElement xwest = document.XmlDocument.CreateElement(KmlUtils.west, KmlUtils.kmlnsURI);
            XmlElement xrotation = document.XmlDocument.CreateElement(KmlUtils.rotation, KmlUtils.kmlnsURI);
            // Invariant formatting keeps '.' as the decimal separator, so 41.5 stays '41.5' under
            // a locale that uses a comma, and the constructor's parse reads back the same value.
            xnorth.InnerText = north.ToString(CultureInfo.InvariantCulture);
            xsouth.InnerText = south.ToString(CultureInfo.InvariantCulture);
            xeast.InnerText = east.ToString(CultureInfo.InvariantCulture);
            xwest.InnerText = west.ToString(CultureInfo.InvariantCulture);
            xrotation.InnerText = rotation.ToString(CultureInfo.InvariantCulture);
            llb.AppendChild(xnorth);
            llb.AppendChild(xsouth);
            llb.AppendChild(xeast);
            llb.AppendChild(xwest);
            llb.AppendChild(xrotation);
            // The constructor parses the text just written, so m_rect is built from the XML rather
            // than straight from the arguments.
            return new LatLonBoxNode(llb, document);
        }
    }
}
