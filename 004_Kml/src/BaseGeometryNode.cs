/*
 * Wraps a KML geometry element that must carry coordinates and may carry an altitude mode. The
 * constructor reads both from the element once and caches them in protected fields. The
 * AltitudeMode setter writes through to the XML, so the cached value and the tree stay in step.
 * Equality compares those two cached values, and the operators route through Equals after a null
 * check.
 */
using System;
using System.Xml;
using DebugHelpers;

namespace Kml
{
    public abstract class BaseGeometryNode : GeometryNode
    {
        /// <summary>
        /// Set once by the constructor; a null here makes the constructor's coordinate assertion
        /// fail.
        /// </summary>
        protected CoordinatesNode m_coordinates;
        /// <summary>
        /// Cached copy of the altitudeMode child, or clampToGround when the element has none.
        /// </summary>
        protected AltitudeMode m_altitudeMode;

        public CoordinatesNode Coordinates
        {
            get
            {
                return m_coordinates;
            }
        }

        /// <summary>
        /// Gets and sets the node's altitude mode.
        /// This mode defines how the altitude shoul be considered.
        /// </summary>
        public AltitudeMode AltitudeMode
        {
            get
            {
                return m_altitudeMode;
            }
            set
            {
                // The field is updated first, and then the matching child element is replaced or
                // created, so readers of either stay consistent.
                m_altitudeMode = value;
                XmlElement replacement = KmlUtils.AltitudeModeToXmlElement(m_document.XmlDocument, value);
                XmlNode original = m_document.FindNodeAtFirstLevel(m_xml, "altitudeMode");
                // An element without an altitudeMode child gets one appended at the end; otherwise
                // the existing child is swapped in place, so its position is kept.
                if (original == null)
                {
                    m_xml.AppendChild(replacement);
                }
                else
                {
                    m_xml.ReplaceChild(replacement, original);
                }
            }
        }

        /// <summary>
        /// Initialize this BaseGeometryNode with the specified element.
        /// </summary>
        /// <param name="xml">The element that is converted to this node.</param>
        public BaseGeometryNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {
            // Coordinates are mandatory, while altitude mode falls back to a default, so only the
            // former is asserted.
            m_coordinates = ExtractCoordinatesNode(xml);
            DebugHelper.Assert<ArgumentException>(m_coordinates != null, "Coordinate data is mandatory");
            m_altitudeMode = ExtractAltitudeMode(xml);
        }

        public AltitudeMode ExtractAltitudeMode(XmlElement xml)
        {
            // The lookup goes through the document's prefix fallback, so KML 2.2 and the legacy
            // namespaces are all accepted.
            XmlNode an = m_document.FindNodeAtFirstLevel(m_xml, "altitudeMode");
            if (an == null)
            {
                //The default is claped to ground
                return Kml.AltitudeMode.clampToGround;
            }

            return KmlUtils.XmlElmenentToAltituteMode(an as XmlElement);
        }

        public CoordinatesNode ExtractCoordinatesNode(XmlElement xml)
        {
            XmlNode coordinatesNode = m_document.FindNodeAtFirstLevel(xml, "coordinates");
            // A null result signals that the element has no coordinates child.
            return coordinatesNode == null ? null : new CoordinatesNode(coordinatesNode as XmlElement);
        }


        #region C# specific overrides
        public static bool operator !=(BaseGeometryNode c1, BaseGeometryNode c2)
        {
            return !(c1 == c2);
        }

        public static bool operator ==(BaseGeometryNode c1, BaseGeometryNode c2)
        {
            // Casting to object avoids calling this operator again, which would recurse without
            // end.
            if ((object)c1 == null)
            {
                return (object)c2 == null;
            }
            else
            {
                // A null c2 with a non-null c1 falls into Equals, which returns false.
                return c1.Equals(c2);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            BaseGeometryNode gn = obj as BaseGeometryNode;
            if (gn == null)
            {
                return false;
            }
            // Two geometries of different subclasses compare equal when their coordinates and
            // altitude modes match, because only BaseGeometryNode is checked.
            return (m_coordinates.Equals(gn.m_coordinates)) && (this.AltitudeMode == gn.AltitudeMode);
        }

        public override int GetHashCode()
        {
            // From the same data that Equals compares.
            return ((object)m_coordinates == null ? 0 : m_coordinates.GetHashCode()) ^ AltitudeMode.GetHashCode();
        }
        #endregion
    }
}
