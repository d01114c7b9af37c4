/*
 * Wraps a KML ViewVolume, the field-of-view extents and near distance of a view. Create writes
 * five numeric children with the invariant culture and then passes the element through the
 * validating constructor. The constructor accepts only an element named ViewVolume that has all
 * five children. Values are not parsed or range-checked, only checked for presence.
 */
using System;
using System.Xml;
using System.Globalization;
using DebugHelpers;

namespace Kml
{
    public class ViewVolumeNode : ObjectNode
    {
        /// <summary>
        /// Children are appended in the order leftFov, rightFov, bottomFov, topFov, near; for
        /// example, leftFov -30.5 is written as "-30.5" whatever the current culture.
        /// </summary>
        public static ViewVolumeNode Create(KmlDocument document, double leftFov, double rightFov, double bottmoFov, double topFov, double nearValue)
        {
            // The element that represents this node in the KML xml tree.
            XmlElement xml = document.XmlDocument.CreateElement("ViewVolume", "http://www.opengis.net/kml/2.2");

            XmlElement leftFovEl = document.XmlDocument.CreateElement("leftFov", "http://www.opengis.net/kml/2.2");
            XmlElement rightFovEl = document.XmlDocument.CreateElement("rightFov", "http://www.opengis.net/kml/2.2");
            XmlElement bottomFovEl = document.XmlDocument.CreateElement("bottomFov", "http://www.opengis.net/kml/2.2");
            XmlElement topFovEl = document.XmlDocument.CreateElement("topFov", "http://www.opengis.net/kml/2.2");
            XmlElement nearEl = document.XmlDocument.CreateElement("near", "http://www.opengis.net/kml/2.2");

            leftFovEl.InnerText = leftFov.ToString(CultureInfo.InvariantCulture);
            rightFovEl.InnerText = rightFov.ToString(CultureInfo.InvariantCulture);
            bottomFovEl.InnerText = bottmoFov.ToString(CultureInfo.InvariantCulture);
            topFovEl.InnerText = topFov.ToString(CultureInfo.InvariantCulture);
            nearEl.InnerText = nearValue.ToString(CultureInfo.InvariantCulture);

            xml.AppendChild(leftFovEl);
            xml.AppendChild(rightFovEl);
            xml.AppendChild(bottomFovEl);
            xml.AppendChild(topFovEl);
            xml.AppendChild(nearEl);

            return new ViewVolumeNode(xml, document);
        }

        public ViewVolumeNode(XmlElement xml, KmlDocument document)
            : base(xml, document)
        {
            // Compares the qualified name, so the element must be named exactly "ViewVolume".
            DebugHelper.Assert<ArgumentException>(xml.Name == "ViewVolume", "Wrong element assigned!");
            Check(xml);
        }

        void Check(XmlElement element)
        {
            // One combined assertion: any single missing child rejects the whole element, and the
            // message does not say which one.
            DebugHelper.Assert<ArgumentException>(
                m_document.FindNodeAtFirstLevel(element, "leftFov") != null &&
                m_document.FindNodeAtFirstLevel(element, "rightFov") != null &&
                m_document.FindNodeAtFirstLevel(element, "bottomFov") != null &&
                m_document.FindNodeAtFirstLevel(element, "topFov") != null &&
                m_document.FindNodeAtFirstLevel(element, "near") != null,
                "Missing children: element is incomplete");
        }
    }
}
