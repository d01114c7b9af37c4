/*
 * Holds the namespace strings and element names that the KML node classes use to build and match
 * XML, plus static helpers that convert between text and values. The altitude-mode helpers map
 * element text to enums and back, recording a warning rather than throwing on unexpected input.
 * The three styleUrl lookups share one path: strip the '#', find the object by id through
 * KmlDocument, follow the first Pair of a StyleMap, then read a colour, an icon href or a scale
 * from the resolved style's direct children. Those lookups and GetColorFromStyleNode catch every
 * exception and return a default value instead.
 */
using System;
using System.Linq;

using System.Xml;
using System.Drawing;
using System.Globalization;

namespace Kml {
    /// <summary>
    /// Some utilities to make life easier
    /// </summary>
    public static class KmlUtils {
        /// <summary>
        /// Defines the official Url for kml namespaces
        /// this should be appended to all KML nodes
        /// </summary>
        public const string kmlnsURI = "http://www.opengis.net/kml/2.2";
        /// <summary>
        /// Namespace URIs of earlier KML revisions, kept as separate strings from kmlnsURI.
        /// </summary>
        public const string kmlnsOLDURI20 = "http://earth.google.com/kml/2.0";
        public const string kmlnsOLDURI21 = "http://earth.google.com/kml/2.1";
        public const string kmlnsOLDURI22 = "http://earth.google.com/kml/2.2";
        /// <summary>
        /// This one is for learned users ;) (otherwise: do not use it)
        /// </summary>
        internal const string kmlextnsURI = "http://www.google.com/kml/ext/2.2";
        /// <summary>
        /// This one is for learned users ;) (otherwise: do not use it)
        /// </summary>
        internal const string atomnsURI = "http://www.w3.org/2005/Atom";
        /// <summary>
        /// These are attribute names for namespace prefix declarations, not element names.
        /// </summary>
        public const string kmlns = "xmlns:kml";
        internal const string kmlextns = "xmlns:gx";
        internal const string atomns = "xmlns:atom";

        // elements
        internal const string absolute = "absolute";
        internal const string altitudeMode = "altitudeMode";
        internal const string clampToGround = "clampToGround";
        internal const string coordinates = "coordinates";
        internal const string description = "description";
        internal const string styleUrl = "styleUrl";
        internal const string kml = "kml";
        internal const string kmlOLD1 = "kmlOld1";
        internal const string kmlOLD2 = "kmlOld2";
        internal const string kmlOLD3 = "kmlOld3";
        internal const string document = "Document";
        internal const string viewVolume = "ViewVolume";
        internal const string leftFov = "leftFov";
        internal const string rightFov = "rightFov";
        internal const string bottomFov = "bottomFov";
        internal const string topFov = "topFov";
        internal const string near = "near";
        internal const string extendedData = "ExtendedData";
        internal const string folder = "Folder";
        internal const string groundOverlay = "GroundOverlay";
        /// <summary>
        /// These names carry the gx prefix inside the string, so comparing them with XmlNode.Name,
        /// which includes the prefix, only matches when the document uses that exact prefix.
        /// </summary>
        internal const string gxMultiTrack = "gx:MultiTrack";
        internal const string gxTrack = "gx:Track";
        internal const string gx_clampToSeaFloor = "gx:clampToSeaFloor";
        internal const string gx_relativeToSeaFloor = "gx:relativeToSeaFloor";
        internal const string gxaltitudeMode = "gx:altitudeMode";
        internal const string href = "href";
        internal const string icon = "Icon";
        internal const string scale = "scale";

        internal const string id = "id";
        internal const string latLonBox = "LatLonBox";
        internal const string lineString = "LineString";
        internal const string linearRing = "LinearRing";
        internal const string model = "Model";
        internal const string multiGeometryOld = "GeometryCollection";
        internal const string multiGeometry = "MultiGeometry";
        internal const string name = "name";
        internal const string networklink = "NetworkLink";
        internal const string outerBoundaryIs = "outerBoundaryIs";
        internal const string photoOverlay = "PhotoOverlay";
        internal const string placemark = "Placemark";

        internal const string point = "Point";
        internal const string polygon = "Polygon";

        internal const string relativeToGround = "relativeToGround";
        internal const string screenOverlay = "ScreenOverlay";
        internal const string targetId = "targetId";
        internal const string timeStamp = "TimeStamp";
        internal const string tour = "Tour";
        internal const string cameraNode = "Camera";

        // camera
        internal const string longitude = "longitude";
        internal const string latitude = "latitude";
        internal const string altitude = "altitude";
        internal const string heading = "heading";
        internal const string tilt = "tilt";
        internal const string roll = "roll";

        // latlonbox
        internal const string north = "north";
        internal const string south = "south";
        internal const string east = "east";
        internal const string west = "west";

        internal const string rotation = "rotation";
        internal const string drawOrder = "drawOrder";

        // lineStyle / iconStyle
        internal const string color = "color";
        internal const string colorMode = "colorMode";
        internal const string normal = "normal";
        internal const string random = "random";

        // styles
        internal const string style = "Style";
        internal const string styleMap = "StyleMap";
        internal const string pair = "Pair";
        internal const string key = "key";
        internal const string highlight = "highlight";
        internal const string labelStyle = "LabelStyle";
        internal const string listStyle = "ListStyle";
        internal const string balloonStyle = "BalloonStyle";
        internal const string listItemType = "listItemType";
        internal const string checkHideChildren = "checkHideChildren";
        public const string iconStyle = "IconStyle";
        public const string lineStyle = "LineStyle";
        public const string polyStyle = "PolyStyle";

        /// <summary>
        /// Name includes any prefix and is compared with the unprefixed altitudeMode; a mismatch
        /// only records a warning and parsing continues. Text other than the three known values,
        /// including empty text, falls through to clampToGround.
        /// </summary>
        internal static AltitudeMode XmlElmenentToAltituteMode(XmlElement xml) {
            if (xml.Name != altitudeMode) {
                Warnings.AddWarning("wrong element assigned (XmlElmenentToAltituteMode)");
            }

            switch (xml.InnerText) {
                case clampToGround:
                    return AltitudeMode.clampToGround;

                case relativeToGround:
                    return AltitudeMode.relativeToGround;

                case absolute:
                    return AltitudeMode.absolute;

                default:
                    break;
            }

            return AltitudeMode.clampToGround;
        }

        /// <summary>
        /// Creates an altitudeMode element with no parent, in the KML namespace; for an enum value
        /// outside the three handled ones, a warning is recorded and the element is returned with
        /// empty text.
        /// </summary>
        internal static XmlElement AltitudeModeToXmlElement(XmlDocument doc, AltitudeMode mode) {
            XmlElement e = doc.CreateElement(altitudeMode, kmlnsURI);
            switch (mode) {
                case AltitudeMode.clampToGround:
                    e.InnerText = clampToGround;
                    break;

                case AltitudeMode.relativeToGround:
                    e.InnerText = relativeToGround;
                    break;

                case AltitudeMode.absolute:
                    e.InnerText = absolute;
                    break;

                default:
                    Warnings.AddWarning("Unsupported KML: unknown altitude mode");
                    break;
            }

            return e;
        }

        /// <summary>
        /// Unknown text falls back to gx_relativeToSeaFloor, while a wrong element name only adds a
        /// warning.
        /// </summary>
        internal static GxAltitudeMode ToGxAltituteMode(XmlElement xml) {
            if (xml.Name != gxaltitudeMode) {
                Warnings.AddWarning("wrong element assigned (ToGxAltituteMode)");
            }

            switch (xml.InnerText) {
                case gx_relativeToSeaFloor:
                    return GxAltitudeMode.gx_relativeToSeaFloor;

                case gx_clampToSeaFloor:
                    return GxAltitudeMode.gx_clampToSeaFloor;

                default:
                    break;
            }

            return GxAltitudeMode.gx_relativeToSeaFloor;
        }

        /// <summary>
        /// Gets the color from a styleUrl tag (checks for LineStyle)
        /// </summary>
        internal static Color GetColorFromStyleUrl(KmlDocument kml, string styleUrl) {
            // new Color() is the default, empty colour, returned whenever any step below fails.
            // Every exception is caught at the end, including the index error an empty styleUrl
            // raises on the next line.
            Color toret = new Color();
            try {
                // Only local references of the form '#id' are resolved; the '#' is stripped before
                // the lookup by id.
                if (styleUrl[0] != '#')
                    throw new Exception("styleUrl must begin with '#' (local style)");
                styleUrl = styleUrl.Substring(1);

                // FindObjectById receives the bare id; a null result means the document knows no
                // object with that id.
                ObjectNode on = kml.FindObjectById(styleUrl);
                if (on == null)
                    throw new Exception("Style " + styleUrl + " not found");

                XmlNode node = on.XmlElement;
                if (node == null)
                    throw new Exception("empty node [1]");

                // ok, node founded
                // Check if it's a StyleMap node

                if (node.Name == KmlUtils.styleMap) {
                    // YES it is
                    // search for Pairs
                    XmlNodeList pairs = kml.FindNodesAtFirstLevel(node, KmlUtils.pair);
                    // A StyleMap without any Pair ends the lookup with the default colour.
                    if (pairs.Count == 0)
                        throw new Exception("KmlUtils.pair not found");

                    // just get the first pair (ignore highlight state)
                    pairs = kml.FindNodesAtFirstLevel(pairs[0], KmlUtils.styleUrl);
                    if (pairs.Count == 0)
                        throw new Exception("KmlUtils.styleUrl not found");
                    // An empty styleUrl inside the Pair is rejected here, since Substring(1) below
                    // needs at least one character.
                    if (pairs[0].InnerText.Length < 1)
                        throw new Exception("node.InnerText.Length < 1");

                    // The first character is dropped without checking that it is '#', and the id
                    // is resolved once, with no further StyleMap step.
                    styleUrl = pairs[0].InnerText.Substring(1);
                    on = kml.FindObjectById(styleUrl);
                    if (on == null)
                        throw new Exception("Style " + styleUrl + " not found");

                    node = on.XmlElement;
                }

                if (node == null)
                    throw new Exception("empty node [2]");

                // Looks for LineStyle first, then IconStyle, then PolyStyle, and reads the colour
                // from the first kind found; only direct children of the style are searched.
                XmlNodeList temp = kml.FindNodesAtFirstLevel(node, KmlUtils.lineStyle);

                if (temp.Count == 0) {
                    temp = kml.FindNodesAtFirstLevel(node, KmlUtils.iconStyle);

                    if (temp.Count == 0) {
                        temp = kml.FindNodesAtFirstLevel(node, KmlUtils.polyStyle);
                    }

                    // A style with none of the three kinds ends the lookup with the default
                    // colour.
                    if (temp.Count == 0)
                        throw new Exception("cannot find style");
                }

                temp = kml.FindNodesAtFirstLevel(temp[0], KmlUtils.color);
                // A style kind with no color child returns the default colour without error.
                if (temp.Count != 0) {
                    string hexABGR = temp[0].InnerText;

                    // KML colours are eight hex digits in aabbggrr order, which
                    // GetColorFromHexABGRString reorders.
                    if (hexABGR.Length != 8)
                        throw new Exception("color is not ABGR");

                    toret = GetColorFromHexABGRString(hexABGR);
                }
            } catch (Exception) {
            }

            return toret;
        }

        /// <summary>
        /// Gets the icon href from a styleUrl tag (checks for IconStyle)
        /// </summary>
        internal static string GetIconFromStyleUrl(KmlDocument kml, string styleUrl) {
            // The empty string is the result when any lookup step fails or no href is present.
            string toret = "";
            try {
                if (styleUrl[0] != '#')
                    throw new Exception("styleUrl must begin with '#' (local style)");
                styleUrl = styleUrl.Substring(1);

                // The '#' stripping, id lookup and StyleMap first-Pair step below work as in
                // GetColorFromStyleUrl.
                ObjectNode on = kml.FindObjectById(styleUrl);
                if (on == null)
                    throw new Exception("Style " + styleUrl + " not found");

                XmlNode node = on.XmlElement;
                if (node == null)
                    throw new Exception("empty node [1]");

                // ok, node founded
                // Check if it's a StyleMap node

                if (node.Name == KmlUtils.styleMap) {
                    // YES it is
                    // search for Pairs
                    XmlNodeList pairs = kml.FindNodesAtFirstLevel(node, KmlUtils.pair);
                    if (pairs.Count == 0)
                        throw new Exception("KmlUtils.pair not found");

                    // just get the first pair (ignore highlight state)
                    pairs = kml.FindNodesAtFirstLevel(pairs[0], KmlUtils.styleUrl);
                    if (pairs.Count == 0)
                        throw new Exception("KmlUtils.styleUrl not found");
                    if (pairs[0].InnerText.Length < 1)
                        throw new Exception("node.InnerText.Length < 1");

                    styleUrl = pairs[0].InnerText.Substring(1);
                    on = kml.FindObjectById(styleUrl);
                    if (on == null)
                        throw new Exception("Style " + styleUrl + " not found");

                    node = on.XmlElement;
                }

                if (node == null)
                    throw new Exception("empty node [2]");

                // Follows IconStyle, then Icon, then href, taking the first match at each level; a
                // missing level leaves the empty string.
                XmlNodeList temp = kml.FindNodesAtFirstLevel(node, KmlUtils.iconStyle);

                if (temp.Count != 0) {
                    XmlNodeList styleNode = kml.FindNodesAtFirstLevel(temp[0], KmlUtils.icon);

                    if (styleNode.Count != 0) {
                        XmlNodeList styleNode2 = kml.FindNodesAtFirstLevel(styleNode[0], KmlUtils.href);
                        if (styleNode2.Count != 0) {
                            toret = styleNode2[0].InnerText;
                        }
                    }
                }
            } catch (Exception) {
            }

            return toret;
        }

        /// <summary>
        /// Gets the scale from a styleUrl tag (checks for IconStyle)
        /// </summary>
        internal static double GetScaleFromStyleUrl(KmlDocument kml, string styleUrl) {
            // 1 is the default scale returned when the reference, the IconStyle or the scale
            // element is missing.
            double toret = 1d;
            try {
                if (styleUrl[0] != '#')
                    throw new Exception("styleUrl must begin with '#' (local style)");
                styleUrl = styleUrl.Substring(1);

                ObjectNode on = kml.FindObjectById(styleUrl);
                if (on == null)
                    throw new Exception("Style " + styleUrl + " not found");

                XmlNode node = on.XmlElement;
                if (node == null)
                    throw new Exception("empty node [1]");

                // ok, node founded
                // Check if it's a StyleMap node

                if (node.Name == KmlUtils.styleMap) {
                    // YES it is
                    // search for Pairs
                    XmlNodeList pairs = kml.FindNodesAtFirstLevel(node, KmlUtils.pair);
                    if (pairs.Count == 0)
                        throw new Exception("KmlUtils.pair not found");

                    // just get the first pair (ignore highlight state)
                    pairs = kml.FindNodesAtFirstLevel(pairs[0], KmlUtils.styleUrl);
                    if (pairs.Count == 0)
                        throw new Exception("KmlUtils.styleUrl not found");
                    if (pairs[0].InnerText.Length < 1)
                        throw new Exception("node.InnerText.Length < 1");

                    styleUrl = pairs[0].InnerText.Substring(1);
                    on = kml.FindObjectById(styleUrl);
                    if (on == null)
                        throw new Exception("Style " + styleUrl + " not found");

                    node = on.XmlElement;
                }

                if (node == null)
                    throw new Exception("empty node [2]");

                XmlNodeList temp = kml.FindNodesAtFirstLevel(node, KmlUtils.iconStyle);

                if (temp.Count != 0) {
                    // The scale text is parsed with the invariant culture, so '1.5' reads as one
                    // and a half whatever the machine locale.
                    XmlNodeList styleNode = kml.FindNodesAtFirstLevel(temp[0], KmlUtils.scale);

                    if (styleNode.Count != 0) {
                        // A parse failure is swallowed and leaves 1.
                        toret = double.Parse(styleNode[0].InnerText, CultureInfo.InvariantCulture);
                    }
                }
            } catch (Exception) {
            }

            return toret;
        }

        /// <summary>
        /// gets the inner nodes of the search tag
        /// </summary>
        internal static string GetTextFromNode(XmlNode node, string tag) {
            // Depth-first, case-insensitive search by Name: the node itself is tested first, then
            // each child in order, recursing into children that do not match. A direct child that
            // matches returns its text even when it is empty, but an empty result from recursion
            // counts as not found and the search moves on. For tag 'NAME' on an element whose
            // first child is a name element, that child's text is returned.
            string toret = "";
            try {
                if (node.Name.ToLower() == tag.ToLower()) {
                    return node.InnerText;
                }

                foreach (XmlNode temp in node.ChildNodes) {
                    if (temp.Name.ToLower() == tag.ToLower()) {
                        return temp.InnerText;
                    } else {
                        toret = GetTextFromNode(temp, tag);
                        if (toret.Length != 0) {
                            return toret;
                        }
                    }
                }
            } catch (Exception) {
            }
            return toret;
        }

        internal static Color GetColorFromHexABGRString(string hexABGR) {
            // Reorders KML aabbggrr text into aarrggbb for Color.FromArgb. For 'ff0000ff' it takes
            // 'ff' at 0, 'ff' at 6, '00' at 4 and '00' at 2, giving 'ffff0000', an opaque red.
            // Input shorter than eight characters throws here.
            string ColorRrrggbbString =
                (hexABGR.Substring(0, 2)) +
                (hexABGR.Substring(6, 2)) +
                (hexABGR.Substring(4, 2)) +
                (hexABGR.Substring(2, 2));

            // int.Parse with HexNumber accepts the top bit, so an alpha of ff gives a negative
            // int, which FromArgb reads as the same 32 bits.
            return Color.FromArgb(int.Parse(ColorRrrggbbString, System.Globalization.NumberStyles.HexNumber));
        }

        internal static Color GetColorFromStyleNode(XmlNode node, string styleType) {
            Color toret = new Color();
            try {
                // The node itself must be a Style element; a StyleMap or any other name returns
                // the default colour.
                if (node.Name != KmlUtils.style)
                    throw new Exception("node is not a Style node");

                XmlNode styleNode = null;
                // do a search for the inner node of the searched style
                // e.g. search style type: LineStyle, PointStyle, PolygonStyle
                foreach (XmlNode intNode in node.ChildNodes) {
                    if (intNode.Name == styleType) {
                        styleNode = intNode; break;
                    }
                }
                if (styleNode == null)
                    throw new Exception("Desired style not found");

                // The loop has no break, so when several color children exist, the last one sets
                // the result; InnerXml is used as the colour text.
                foreach (XmlNode intNode2 in styleNode) {
                    if (intNode2.Name == KmlUtils.color)
                        toret = GetColorFromHexABGRString(intNode2.InnerXml);
                }
            } catch (Exception) {
            }

            return toret;
        }
    }
}
