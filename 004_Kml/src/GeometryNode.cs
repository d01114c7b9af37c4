/*
 * Maps a KML geometry element to its wrapper class by element name, and turns rejection during
 * construction into a null result. Callers treat null as "not a supported geometry" and can skip
 * the element.
 */
using System;
using System.Xml;
using Geometry;

namespace Kml
{
    public abstract class GeometryNode : ObjectNode
    {
        public static GeometryNode TryCreate(XmlElement xml, KmlDocument doc)
        {
            GeometryNode result;
            try
            {
                // The match is on the qualified name, so a prefixed element such as "kml:Point"
                // falls to the default branch.
                switch (xml.Name)
                {
                    case "Point":
                        result = new PointNode(xml, doc);
                        break;
                    case "LineString":
                        result = new LineStringNode(xml, doc);
                        break;
                    case "LinearRing":
                        result = new LinearRingNode(xml, doc);
                        break;
                    case "Polygon":
                        result = new PolygonNode(xml, doc);
                        break;
                    case "MultiGeometry":
                    case "GeometryCollection":
                        result = new MultiGeometryNode(xml, doc);
                        break;
                    case "Model":
                    // These names are listed so that they are recognised explicitly, but they
                    // still yield null like any unknown name.
                    case "gx:Track":
                    case "gx:MultiTrack":
                    default:
                        return null;
                }
            }
            catch (ArgumentException)
            {
                result = null;
            }
            return result;
        }

        public GeometryNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {
        }
    }
}
