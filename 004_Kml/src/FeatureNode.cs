using System;
using System.Xml;
using DebugHelpers;

namespace Kml
{
    /// <summary>
    /// Represents a KML node.
    /// 
    /// For more info see the link bellow.
    /// http://code.google.com/intl/pl/apis/kml/documentation/kmlxsd22.xsd
    /// </summary>
    public abstract class ObjectNode
    {
        string m_id;

        string m_targetId;

        /// <summary>
        /// The xml element that represents this Node in the kml tree.
        /// </summary>
        protected XmlElement m_xml;

        /// <summary>
        /// The document that contains this node.
        /// </summary>
        protected KmlDocument m_document;

        /// <summary>
        /// The xml element that represents this node in the .kml xml tree.
        /// </summary>
        public XmlElement XmlElement
        {
            get
            {
                return m_xml;
            }
        }

        /// <summary>
        /// Initialize this ObjectNode with the specified element
        /// </summary>
        /// <param name="xml">The element that is converted to this node.</param>
        public ObjectNode(XmlElement xml, KmlDocument doc)
        {
            // Sets the document before reading attributes, because registering the id needs it.
            // Only direct attributes of the element are read.
            m_xml = xml;
            m_document = doc;
            //Check for id attribute
            if (m_xml.HasAttribute("id"))
            {
                string id = m_xml.GetAttribute("id");
                // A duplicate id only raises a warning: the document keeps mapping the id to the
                // first object, while this node still reports the id as its own.
                m_document.AddIdentifier(id, this);
                m_id = id;
                LoggerCLIWrapper.Logger.Trace("KML", "Object has id " + m_id);
            }
            //Check for targetId atrribute
            if (m_xml.HasAttribute("targetId"))
            {
                m_targetId = m_xml.GetAttribute("targetId");
                LoggerCLIWrapper.Logger.Trace("KML", "Object has targetID " + m_targetId);
            }
        }
        /// <summary>
        /// Document level unique Id of this object
        /// </summary>
        public string Id
        {
            get
            {
                return m_id;
            }
            set
            {
                // The new id is registered for FindObjectById. A null or empty value removes the
                // attribute.
                m_id = value;
                m_document.CreateOrUpdateAttribute(m_xml, "id", value);
                if (!string.IsNullOrEmpty(value))
                    m_document.AddIdentifier(value, this);
            }
        }

        public string TargetId
        {
            get { return m_targetId; }
        }
    }

    /// <summary>
    /// Represents a KML node that holds information about a document.
    /// 
    /// For more info see the link bellow.
    /// http://code.google.com/intl/pl/apis/kml/documentation/kmlxsd22.xsd
    /// </summary>
    public abstract class FeatureNode : ObjectNode
    {
        /// <summary>
        /// MinValue stands for "no timestamp read".
        /// </summary>
        DateTime m_time = DateTime.MinValue;

        string m_styleUrl;

        XmlElement m_styleNode;

        string m_description;
        string m_name;
        XmlElement m_extendedData;

        public string StyleUrl
        {
            get
            {
                return m_styleUrl;
            }
            set
            {
                m_styleUrl = value;
                // Written as a CDATA section. A null value removes the styleUrl element, or adds
                // nothing if there is none.
                m_document.CreateOrUpdateChildDataSection(m_xml, "http://www.opengis.net/kml/2.2", "styleUrl", value);
            }
        }

        public XmlElement StyleNode
        {
            get
            {
                return m_styleNode;
            }
            set
            {
                // Any previous inline style is removed first, so the element never holds two of
                // them. The new one is always appended last.
                if (m_styleNode != null)
                {
                    m_xml.RemoveChild(m_styleNode);
                }
                m_xml.AppendChild(value);
                m_styleNode = value;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
                m_document.CreateOrUpdateChildDataSection(m_xml, "http://www.opengis.net/kml/2.2", "description", value);
            }
        }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
                // Written through the base wrapper's element helper. Description and styleUrl are
                // written as CDATA sections instead.
                m_document.CreateOrUpdateChildElement(m_xml, "http://www.opengis.net/kml/2.2", "name", value);
            }
        }

        public DateTime Time
        {
            get
            {
                return m_time;
            }
            set
            {
                m_time = value;
                // <TimeStamp><when>yyyy-MM-ddTHH:mm:ss</when></TimeStamp>, as the reader expects.
                XmlElement timeStamp = (XmlElement)m_document.FindNodeAtFirstLevel(m_xml, "TimeStamp");
                if (timeStamp == null)
                {
                    timeStamp = m_document.XmlDocument.CreateElement("TimeStamp", "http://www.opengis.net/kml/2.2");
                    m_xml.AppendChild(timeStamp);
                }
                m_document.CreateOrUpdateChildElement(timeStamp, "http://www.opengis.net/kml/2.2", "when", value.ToString("s", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public XmlElement ExtendedData
        {
            get
            {
                return m_extendedData;
            }
            set
            {
                if (m_extendedData != null)
                {
                    m_xml.RemoveChild(m_extendedData);
                }
                // As with StyleNode, the replacement always goes to the end of the child list.
                m_xml.AppendChild(value);
                m_extendedData = value;
            }
        }

        /// <summary>
        /// Matches on the qualified name, so an element with a namespace prefix falls to the
        /// default branch and yields null, as any unknown tag does.
        /// </summary>
        public static FeatureNode TryCreate(XmlElement xml, KmlDocument doc)
        {
            switch (xml.Name)
            {
                case "Tour":
                    return new gxTourNode(xml, doc);
                case "NetworkLink":
                    return new NetworkLinkNode(xml, doc);
                case "Placemark":
                    return new PlacemarkNode(xml, doc);
                case "PhotoOverlay":
                    return new PhotoOverlayNode(xml, doc);
                case "ScreenOverlay":
                    return new ScreenOverlayNode(xml, doc);
                case "GroundOverlay":
                    return new GroundOverlayNode(xml, doc);
                case "Folder":
                    return new FolderNode(xml, doc);
                case "Document":
                    return new DocumentNode(xml, doc);
                case "LatLonBox":
                    return new LatLonBoxNode(xml, doc);
                case "Style":
                    return new StyleNode(xml, doc);
                case "StyleMap":
                    return new StyleMapNode(xml, doc);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Initialize this FeatureNode with the specified element.
        /// </summary>
        /// <param name="xml">The element that is converted to this node.</param>
        public FeatureNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {
            // Only direct children are read. If a tag repeats, the last one overwrites the earlier
            // values.
            XmlElement xel;
            foreach (XmlNode n in xml.ChildNodes)
            {
                xel = n as XmlElement;
                if (xel != null)
                {
                    switch (xel.Name)
                    {
                        case "description":
                            // An empty description element also takes the else branch, which
                            // leaves the description null.
                            if (xel.ChildNodes.Count == 1)
                            {
                                if (xel.ChildNodes[0] is XmlText)
                                {
                                    m_description = xel.InnerText;
                                }
                                //Text wrapped in [ ]
                                else if (xel.ChildNodes[0] is XmlCDataSection)
                                {
                                    // Data returns the text without the CDATA markers.
                                    m_description = (xel.ChildNodes[0] as XmlCDataSection).Data;
                                }
                                //Additional data after text -> kind of invalid kml document
                                else
                                {
                                    // Any other single node, such as a nested element or a
                                    // comment, is kept verbatim as markup.
                                    m_description = xel.InnerXml;
                                    Warnings.AddWarning("Invalid KML: <description> tag should contain text or CData nodes only");
                                }
                            }
                            else
                            {
                                Warnings.AddWarning("Invalid KML: <description> tag has more than 1 child node");
                            }
                            break;
                        case "name":
                            m_name = xel.InnerText;
                            break;
                        case "TimeStamp":
                            // Needs exactly one child named when, so whitespace nodes kept by the
                            // loader make this fail. DateTime.Parse uses the current culture and
                            // throws FormatException on bad text, which is not caught here.
                            if (xel.ChildNodes.Count == 1 && xel.ChildNodes[0].Name == "when")
                            {
                                m_time = DateTime.Parse(xel.ChildNodes[0].InnerText);
                            }
                            else
                            {
                                Warnings.AddWarning("Invalid KML: unknown time element");
                            }
                            break;
                        case "ExtendedData":
                            m_extendedData = xel;
                            break;
                        case "styleUrl":
                            m_styleUrl = xel.InnerText;
                            break;
                        case "Style":
                            // Only an inline Style is kept; a StyleMap child is ignored here.
                            m_styleNode = xel;
                            break;
                        default:
                            //Unknown nodes are simply ignored. Don't generate warnings: KML allows custom elments.
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Represents a KML node that represents a placemark.
    /// 
    /// For more info see the link bellow.
    /// http://code.google.com/intl/pl/apis/kml/documentation/kmlxsd22.xsd
    /// </summary>
    public class PlacemarkNode : FeatureNode
    {
        GeometryNode m_geometry;
        /// <summary>
        /// The palcemark's geometry.
        /// </summary>
        public GeometryNode Geometry
        {
            get
            {
                return m_geometry;
            }
        }

        /// <summary>
        /// Creates a new placemark
        /// </summary>
        /// <param name="document">The containing kml document</param>
        /// <param name="name">Name element</param>
        /// <param name="id">Certain id required by schema</param>
        /// <param name="description">Description element</param>
        /// <param name="g">Geometry, a LinearRing must be wrapped in a Polygon.</param>
        /// <param name="styleUrl">The url to the style (optional)</param>
        /// <returns>A new placemark</returns>
        public static PlacemarkNode Create(KmlDocument document, string name, string id, string description, GeometryNode g, string styleUrl)
        {
            // A LinearRing has to be wrapped in a Polygon first. The geometry's element is moved
            // under the new placemark, taking it out of any parent it had.
            DebugHelper.Assert<ArgumentException>((g as LinearRingNode) == null, "Placemark with linear ring node? forgot Polygon!");

            XmlElement newNode = document.XmlDocument.CreateElement("Placemark", "http://www.opengis.net/kml/2.2");
            newNode.AppendChild(g.XmlElement);
            // The geometry is attached before construction so the constructor finds it. The
            // setters below append their elements after it; the Id setter registers the id.
            PlacemarkNode node = new PlacemarkNode(newNode, document);
            node.Description = description;
            node.Id = id;
            node.Name = name;
            // An empty or null styleUrl adds no styleUrl element.
            if (!string.IsNullOrEmpty(styleUrl))
                node.StyleUrl = styleUrl;

            return node;
        }

        /// <summary>
        /// Initialize this PlacemarkNode with the specified element.
        /// </summary>
        /// <param name="xml">The element that is converted to this node.</param>
        public PlacemarkNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc)
        {
            XmlElement xel;
            foreach (XmlNode n in xml.ChildNodes)
            {
                xel = n as XmlElement;
                if (xel != null)
                {
                    // The first child that TryCreate accepts wins. Non-geometry children and
                    // geometry that TryCreate rejects are skipped.
                    m_geometry = GeometryNode.TryCreate(xel, doc);
                    //Placemark may contain only 1 geometry tag, so if we have 1 break the loop
                    if (m_geometry != null)
                        break;
                }
            }
        }

        public void AddTimestamp(DateTime t)
        {
            XmlElement tsn = m_document.XmlDocument.CreateElement("TimeStamp", "http://www.opengis.net/kml/2.2");
            XmlElement whentn = m_document.XmlDocument.CreateElement("when", "http://www.opengis.net/kml/2.2");
            // "s" gives yyyy-MM-ddTHH:mm:ss with no offset or fraction. Invariant culture fixes
            // the digits and separators. This adds a new TimeStamp on every call and does not
            // update Time.
            whentn.InnerText = t.ToString("s", System.Globalization.CultureInfo.InvariantCulture);
            tsn.AppendChild(whentn);
            m_xml.AppendChild(tsn);
        }
    }
}
