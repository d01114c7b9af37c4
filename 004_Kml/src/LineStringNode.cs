/*
 * Wraps a KML LineString element whose coordinate tuples are held in the inherited m_coordinates
 * array, and rejects an element with none. Create builds a new element, then sets the id and
 * altitude mode after that check.
 */
using System;
using System.Xml;
using DebugHelpers;

namespace Kml
{
    public class LineStringNode : BaseGeometryNode {
        /// <summary>
        /// Creates a new <see cref="LineStringNode">LineStringNode</see> set.
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="doc"></param>
        public LineStringNode(XmlElement xml, KmlDocument doc) : base(xml, doc) {
            DebugHelper.Assert<ArgumentException>(m_coordinates.Length > 0, "No touples of coordinates: not a LineString");
        }

        /// <summary>
        /// AppendChild moves the coordinates element if it already has a parent, so one
        /// CoordinatesNode can serve only one geometry.
        /// </summary>
        public static LineStringNode Create(KmlDocument document, string id, CoordinatesNode coordinates, AltitudeMode mode) {
            XmlElement element = document.XmlDocument.CreateElement("LineString", "http://www.opengis.net/kml/2.2");

            // appends & adopts coordinates xml element
            element.AppendChild(coordinates.XmlElement);

            // constructs return value
            LineStringNode ret = new LineStringNode(element, document);
            ret.Id = id;
            ret.AltitudeMode = mode;

            return ret;
        }
    }
}
