using System;
using System.Xml;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Geometry;

namespace Kml
{
    /// <summary>
    /// Represents a set of geographical locations.
    /// </summary>
    public class CoordinatesNode : IEnumerable<PointGeo>
    {
        /// <summary>
        /// Creates a new coordindates element
        /// </summary>
        /// <param name="document"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static CoordinatesNode Create(KmlDocument document, IEnumerable<PointGeo> data) {
            // Builds the element in the KML 2.2 namespace of the owning document so it can be
            // appended to that document's tree later without importing.
            XmlElement element = document.XmlDocument.CreateElement("coordinates", "http://www.opengis.net/kml/2.2");
            // Points are written as "lon,lat,elev" tuples separated by spaces, so the element's
            // text round-trips through Parse in the constructor below.
            element.InnerText = BuildXmlInnerText(data);
            return new CoordinatesNode(element);
        }

        /// <summary>
        /// Creates a new instance of the coordinates set.
        /// Warnings added to Warnings class if throws
        /// </summary>
        /// <param name="xml"></param>
        public CoordinatesNode(XmlElement xml) {
            m_xml = xml;
            DebugHelpers.DebugHelper.Assert<ArgumentException>(xml.Name == "coordinates", "Wrong element assigned!");

            // The parse happens once, here; later edits to the element's text are not reflected in
            // the points this object returns.
            Parse(xml.InnerText);
        }

        //used to build xml element
        protected static string BuildXmlInnerText(IEnumerable<PointGeo> data) {
            StringBuilder sb = new StringBuilder();
            foreach (PointGeo p in data) {
                // The "r" format writes each double so it parses back to the same value, and the
                // invariant culture keeps the decimal point a dot in any locale. For example, lon
                // 8.5, lat 47.25, elev 400 gives "8.5,47.25,400 ".
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0:r},{1:r},{2:r} ", p.lon, p.lat, p.elev);
            }
            // Trim drops the single trailing space left after the last tuple. No input points give
            // an empty string.
            return sb.ToString().Trim();
        }

        //called to parse coordinate list (constructor only)
        //can set warning on parse error
        protected void Parse(string coordinates) {
            string[] lines;
            string[] toks;
            string[] coords;
            string cur;

            List<PointGeo> points = new List<PointGeo>();

            // Tuples may be spread over several lines and separated by runs of spaces, so the text
            // is split on newlines first and then on spaces, with empty tokens skipped.
            lines = coordinates.Trim().Split('\n');

            // split into lines
            foreach (string l in lines) {
                toks = l.Trim().Split(' ');
                foreach (string t in toks) {
                    if ((cur = t.Trim()).Length == 0) {
                        continue;
                    }
                    coords = cur.Split(',');

                    // A tuple with the wrong field count is skipped with a warning and the
                    // remaining tuples still load. A field that is not a number, however, throws
                    // from double.Parse.
                    if (coords.Length != 2 && coords.Length != 3) {
                        Warnings.AddWarning("Invalid KML: wrong coordinate format");
                    } else {
                        PointGeo g = new PointGeo();
                        g.lon = double.Parse(coords[0], CultureInfo.InvariantCulture);
                        g.lat = double.Parse(coords[1], CultureInfo.InvariantCulture);
                        // Elevation defaults to 0 when a tuple has only two fields.
                        g.elev = 0.0;

                        if (coords.Length == 3) {
                            g.elev = double.Parse(coords[2], CultureInfo.InvariantCulture);
                        }

                        points.Add(g);
                    }
                }
            }

            // Empty or all-whitespace input yields an empty array, never null, so Length and the
            // enumerator are always usable.
            m_points = points.ToArray();
        }

        public IEnumerator<PointGeo> GetEnumerator() {
            foreach (PointGeo p in m_points) {
                yield return p;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Returns the number of geographical locations of the given set.
        /// </summary>
        public int Length {
            get { return m_points.Length; }
        }

        /// <summary>
        /// Returns the coordinate taking index as the index.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public PointGeo this[int index] {
            get { return m_points[index]; }
        }

        internal XmlElement XmlElement {
            get { return m_xml; }
        }

        #region members

        //xml xrepresentation
        private XmlElement m_xml;

        //all the points of the set
        protected PointGeo[] m_points;

        #endregion

        #region Object members
        public static bool operator !=(CoordinatesNode c1, CoordinatesNode c2) {
            return !(c1 == c2);
        }

        public static bool operator ==(CoordinatesNode c1, CoordinatesNode c2) {
            // Two null references compare equal, while null against an instance is unequal. This
            // check avoids calling Equals on a null receiver.
            if (object.ReferenceEquals(c1, null)) {
                return object.ReferenceEquals(c2, null);
            }
            return c1.Equals(c2);
        }

        public override bool Equals(object obj) {
            if (object.ReferenceEquals(obj, null)) {
                return false;
            }

            CoordinatesNode o = obj as CoordinatesNode;
            if (object.ReferenceEquals(o, null)) {
                return false;
            }

            //check size
            if (this.m_points.Length != o.Length) {
                return false;
            }

            for (int i = 0; i < m_points.Length; i++) {
                //check point
                if (this.m_points[i].lon != o.m_points[i].lon
                 || this.m_points[i].lat != o.m_points[i].lat
                 || this.m_points[i].elev != o.m_points[i].elev) {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode() {
            // From the points, as Equals compares them.
            int hash = m_points.Length;
            foreach (PointGeo p in m_points) {
                hash = hash * 31 + (p.lon.GetHashCode() ^ p.lat.GetHashCode() ^ p.elev.GetHashCode());
            }
            return hash;
        }
        #endregion
    }
}
