using System;
using System.Xml;
using DebugHelpers;
using System.Globalization;

namespace Kml
{
    // Represents a virtual camera that is directly pointed by the user.
    // Defines a transformation that is applied to subsequent geometry elements within the containing object.
    public class CameraNode : ObjectNode {

        /// <summary>
        /// Create a new instance of a camera
        /// </summary>
        /// <param name="document"></param>
        /// <param name="longitude">[-180, 180]</param>
        /// <param name="lat">[-90, 90]</param>
        /// <param name="altitude">altitude always in meters [meters]</param>
        /// <param name="heading">heading always relative to N in degrees [0, 360]</param>
        /// <param name="tilt">tilt relative to surface [0-180] </param>
        /// <param name="roll">roll in degrees;positive roll tilts to the right, negative roll tilts to the left [-180,180]</param>
        /// <param name="mode">altitude mode</param>
        /// <returns></returns>
        public static CameraNode Create(KmlDocument document, double longitude, double lat, double altitude, double heading, double tilt, double roll, AltitudeMode mode) {
            XmlElement element = document.XmlDocument.CreateElement("Camera", "http://www.opengis.net/kml/2.2");
            XmlElement longitudeElem = document.XmlDocument.CreateElement("longitude", "http://www.opengis.net/kml/2.2");
            XmlElement latElem = document.XmlDocument.CreateElement("latitude", "http://www.opengis.net/kml/2.2");
            XmlElement altitudeElem = document.XmlDocument.CreateElement("altitude", "http://www.opengis.net/kml/2.2");
            XmlElement headingElem = document.XmlDocument.CreateElement("heading", "http://www.opengis.net/kml/2.2");
            XmlElement tiltElem = document.XmlDocument.CreateElement("tilt", "http://www.opengis.net/kml/2.2");
            XmlElement rollElem = document.XmlDocument.CreateElement("roll", "http://www.opengis.net/kml/2.2");
            // The altitude-mode element is created through the helper so that mode is written in
            // the form the KML schema expects.
            XmlElement altitudeModeElem = KmlUtils.AltitudeModeToXmlElement(element.OwnerDocument, mode);

            // Invariant culture keeps a dot as the decimal separator, since a comma would break
            // the KML numbers in some locales.
            longitudeElem.InnerText = longitude.ToString(CultureInfo.InvariantCulture);
            latElem.InnerText = lat.ToString(CultureInfo.InvariantCulture);
            altitudeElem.InnerText = altitude.ToString(CultureInfo.InvariantCulture);
            headingElem.InnerText = heading.ToString(CultureInfo.InvariantCulture);
            tiltElem.InnerText = tilt.ToString(CultureInfo.InvariantCulture);
            rollElem.InnerText = roll.ToString(CultureInfo.InvariantCulture);

            // Children are appended in the same order as the names that Check looks up.
            element.AppendChild(longitudeElem);
            element.AppendChild(latElem);
            element.AppendChild(altitudeElem);
            element.AppendChild(headingElem);
            element.AppendChild(tiltElem);
            element.AppendChild(rollElem);
            // altitudeMode is appended last. Check requires it as a child, so leaving it out would
            // fail the assert.
            element.AppendChild(altitudeModeElem);

            // The constructor runs Check, so this element always passes it.
            return new CameraNode(element, document);
        }

        /// <summary>
        /// Initiates a new instance of camera.
        /// </summary>
        /// <param name="xml"></param>
        public CameraNode(XmlElement xml, KmlDocument document) : base(xml, document) {
            DebugHelper.Assert<ArgumentException>(xml.Name == "Camera", "Wrong element assigned!");
            Check(xml);
        }

        //checks if every mandatory child node preset
        // or throws
        private void Check(XmlElement element) {
            // Only the presence of each child is checked. Value ranges and number format are not
            // validated.
            DebugHelper.Assert<ArgumentException>(m_document.FindNodeAtFirstLevel(element, "longitude") != null
                && m_document.FindNodeAtFirstLevel(element, "latitude") != null
                && m_document.FindNodeAtFirstLevel(element, "altitude") != null
                && m_document.FindNodeAtFirstLevel(element, "heading") != null
                && m_document.FindNodeAtFirstLevel(element, "tilt") != null
                && m_document.FindNodeAtFirstLevel(element, "roll") != null
                && m_document.FindNodeAtFirstLevel(element, "altitudeMode") != null,
                "Missing children: element is incomplete");
        }
    }
}
