/*
 * Wraps an XmlDocument as a KML document. It registers the KML 2.2 namespace and three legacy ones
 * under fixed prefixes, and builds the KmlNode tree from the root, or a fresh root when the
 * document is empty. Node wrappers call back into it for namespace-tolerant child lookup, id
 * registration and attribute and CDATA editing. A single id table holds nodes registered through
 * AddIdentifier and the styles the style helpers create, so color-keyed styles are reused by later
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using DebugHelpers;

namespace Kml
{
    public class KmlDocument : ManagedUtils.XmlDocumentWrapper
    {
        /// <summary>
        /// Root node of .kml xml document tree.
        /// </summary>
        KmlNode m_kml;

        /// <summary>
        /// Root node of .kml tree.
        /// </summary>
        public KmlNode Kml
        {
            get
            {
                return m_kml;
            }
        }

        /// <summary>
        /// Starts an empty document; the constructor then adds a new kml root element.
        /// </summary>
        public static KmlDocument Create()
        {
            // The prefixes "kml" and "kmlOld1" to "kmlOld3" are the ones that FindNodeAtFirstLevel
            // and FindNodesAtFirstLevel put in front of names.
            return new KmlDocument(new XmlDocument(), new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("kml", "http://www.opengis.net/kml/2.2"),
                new KeyValuePair<string, string>("kmlOld1", "http://earth.google.com/kml/2.0"),
                new KeyValuePair<string, string>("kmlOld2", "http://earth.google.com/kml/2.1"),
                new KeyValuePair<string, string>("kmlOld3", "http://earth.google.com/kml/2.2") });
        }

        public static KmlDocument Create(TextReader tr)
        {
            LoggerCLIWrapper.Logger.Trace("KML", "Loading xml from stream");
            XmlDocument doc = new XmlDocument();
            // A parse failure in Load propagates to the caller, and no KmlDocument is built.
            doc.Load(tr);
            LoggerCLIWrapper.Logger.Trace("KML", "Xml document loaded");
            return new KmlDocument(doc, new KeyValuePair<string, string>[] {
                new KeyValuePair<string, string>("kml", "http://www.opengis.net/kml/2.2"),
                new KeyValuePair<string, string>("kmlOld1", "http://earth.google.com/kml/2.0"),
                new KeyValuePair<string, string>("kmlOld2", "http://earth.google.com/kml/2.1"),
                new KeyValuePair<string, string>("kmlOld3", "http://earth.google.com/kml/2.2") });
        }

        /// <summary>
        /// Maps object ids to their wrappers; the first registration of an id wins.
        /// </summary>
        Dictionary<string, ObjectNode> m_identifiers = new Dictionary<string, ObjectNode>();

        /// <summary>
        /// Intiailizes a new instance of the .klm xml document wrapper.
        /// 
        /// For more info see the link bellow.
        /// http://code.google.com/intl/pl/apis/kml/documentation/kmlxsd22.xsd
        /// </summary>
        /// <param name="document">Document that we will operate on.</param> 
        KmlDocument(XmlDocument document, KeyValuePair<string, string>[] namespaces)
            :
            base(document, namespaces)
        {
            LoggerCLIWrapper.Logger.Trace("KML", "Analyzing Kml document");
            // An XmlDocument with no root element, such as the one from Create(), gets a generated
            // kml root.
            if (document.DocumentElement != null)
            {
                m_kml = new KmlNode(document.DocumentElement, this);
            }
            else
            {
                m_kml = new KmlNode(m_document, this);
            }

            LoggerCLIWrapper.Logger.Trace("KML", "Kml document analysis terminated");
        }

        /// <summary>
        /// Saves the .kml document to the given text writer.
        /// </summary>
        /// <param name="tw"></param>
        public void Save(TextWriter tw)
        {
            m_document.Save(tw);
        }

        internal void AddIdentifier(string id, ObjectNode o)
        {
            // A duplicate id keeps the first node, and only a shared warning is recorded.
            if (m_identifiers.ContainsKey(id))
            {
                Warnings.AddWarning("ID already defined: " + id);
                return;
            }
            m_identifiers[id] = o;
        }

        public ObjectNode FindObjectById(string id)
        {
            // Null or empty ids are rejected up front; an unknown id returns null.
            DebugHelper.Assert<ArgumentNullException>(!string.IsNullOrEmpty(id), "No input id!");
            if (m_identifiers.ContainsKey(id))
                return m_identifiers[id];
            return null;
        }

        public void CreateOrUpdateAttribute(XmlElement xml, string attributeName, string value)
        {
            // A null or empty value removes the attribute, and does nothing when it is absent.
            if (string.IsNullOrEmpty(value))
            {
                if (xml.HasAttribute(attributeName))
                {
                    xml.Attributes.Remove(xml.Attributes[attributeName]);
                }
            }
            else
            {
                if (xml.HasAttribute(attributeName))
                {
                    xml.Attributes[attributeName].InnerText = value;
                }
                else
                {
                    xml.SetAttribute(attributeName, value);
                }
            }
        }

        /// <summary>
        /// Sets a child element's text as a single CDATA section, creating, rewriting or removing
        /// the child as needed. A null o removes an existing child and does nothing when there is
        /// none. Non-null values are stored through ToString().
        /// </summary>
        public void CreateOrUpdateChildDataSection(XmlElement xml, string namespaceURI, string name, object o)
        {
            XmlNode child = FindNodeAtFirstLevel(xml, name);
            if (child == null)
            {
                if (o == null)
                {
                    return;
                }
                XmlElement el = m_document.CreateElement(name, namespaceURI);
                XmlCDataSection data = m_document.CreateCDataSection(o.ToString());
                el.AppendChild(data);
                xml.AppendChild(el);
            }
            else
            {
                if (o == null)
                {
                    xml.RemoveChild(child);
                    return;
                }
                XmlElement el = child as XmlElement;
                DebugHelper.Assert<InvalidOperationException>(el != null, "Not an XmlElement?!?!");
                bool found = false;
                // The replacement section is appended after the removal. A second section in the
                // same element trips the assertion on the next iteration.
                foreach (XmlNode p in el.ChildNodes)
                {
                    XmlCDataSection x = p as XmlCDataSection;
                    if (x != null)
                    {
                        DebugHelper.Assert<InvalidOperationException>(!found, "More than 1 CData section in this element");
                        found = true;
                        el.RemoveChild(x);
                        XmlCDataSection data = m_document.CreateCDataSection(o.ToString());
                        el.AppendChild(data);
                    }
                }
                if (!found)
                {
                    // A value read as plain text is replaced by a section.
                    el.IsEmpty = true;
                    // Setting IsEmpty true clears every child node first, so the element ends up
                    // holding only the new section.
                    el.AppendChild(m_document.CreateCDataSection(o.ToString()));
                }
            }
        }

        /// <summary>
        /// Tries the name under each prefix in turn: "kml:", then with no prefix, then "kmlOld1:",
        /// "kmlOld2:" and "kmlOld3:". It returns the first match, or null when all five fail.
        /// </summary>
        public override XmlNode FindNodeAtFirstLevel(XmlNode node, string nodeName)
        {
            //Try yo use the correct namespace
            XmlNode xn = base.FindNodeAtFirstLevel(node, "kml:" + nodeName);
            if (xn == null)
            {
                //Otherwise: try a default attempt
                xn = base.FindNodeAtFirstLevel(node, nodeName);
                if (xn == null)
                {
                    //Otherwise: try the legacy KML 2.0 namespace
                    xn = base.FindNodeAtFirstLevel(node, "kmlOld1:" + nodeName);
                    if (xn == null)
                    {
                        //Otherwise: try the legacy KML 2.1 namespace
                        xn = base.FindNodeAtFirstLevel(node, "kmlOld2:" + nodeName);
                        if (xn == null)
                        {
                            //Otherwise: try the legacy KML 2.2 namespace
                            xn = base.FindNodeAtFirstLevel(node, "kmlOld3:" + nodeName);
                        }
                    }
                }
            }

            return xn;
        }

        /// <summary>
        /// Follows the same prefix order but skips the unprefixed attempt. A null or empty list
        /// moves on to the next prefix, and the last attempt's result is returned as it is.
        /// </summary>
        public XmlNodeList FindNodesAtFirstLevel(XmlNode node, string nodeName)
        {
            //Try the correct namespace
            XmlNodeList xn = base.FindNodesAtFirstLevel(node, "kml:" + nodeName);
            if (xn == null || xn.Count == 0)
            {
                //Otherwise: try the legacy KML 2.0 namespace
                xn = base.FindNodesAtFirstLevel(node, "kmlOld1:" + nodeName);
                if (xn == null || xn.Count == 0)
                {
                    //Otherwise: try the legacy KML 2.1 namespace
                    xn = base.FindNodesAtFirstLevel(node, "kmlOld2:" + nodeName);
                    if (xn == null || xn.Count == 0)
                    {
                        //Otherwise: try the legacy KML 2.2 namespace
                        xn = base.FindNodesAtFirstLevel(node, "kmlOld3:" + nodeName);
                    }
                }
            }

            return xn;
        }

        /// <summary>
        /// Get a style url for the {geometryStyle} set of style nodes with {color}.
        /// </summary>
        public string GetStyleUrlFromColor(Color color, string geometryStyle, string icon, double scale)
        {
            byte b;
            b = color.A;
            string parameter = b.ToString("X2") + color.B.ToString("X2") + color.G.ToString("X2") + color.R.ToString("X2");
            string id = "#" + parameter;
            // The cache key is the color alone, so a later call with the same color returns the
            // first style, whatever geometryStyle, icon or scale it passes.
            if (!m_identifiers.ContainsKey(parameter))
            {
                XmlElement elStyle = base.XmlDocument.CreateElement("Style", "http://www.opengis.net/kml/2.2");
                elStyle.SetAttribute("id", parameter);
                XmlElement elLineStyle = base.XmlDocument.CreateElement(geometryStyle, "http://www.opengis.net/kml/2.2");
                XmlElement elColor = base.XmlDocument.CreateElement("color", "http://www.opengis.net/kml/2.2");
                elColor.InnerText = parameter;
                elLineStyle.AppendChild(elColor);

                // Icon and scale children are only added when an icon href is given; scale is
                // written with the invariant culture.
                if (!string.IsNullOrEmpty(icon))
                {
                    XmlElement elIconStyle = base.XmlDocument.CreateElement("Icon", "http://www.opengis.net/kml/2.2");
                    XmlElement elHref = base.XmlDocument.CreateElement("href", "http://www.opengis.net/kml/2.2");
                    elHref.InnerText = icon;
                    elIconStyle.AppendChild(elHref);
                    elLineStyle.AppendChild(elIconStyle);

                    XmlElement elScale = base.XmlDocument.CreateElement("scale", "http://www.opengis.net/kml/2.2");
                    elScale.InnerText = scale.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    elLineStyle.AppendChild(elScale);
                }

                elStyle.AppendChild(elLineStyle);

                // Requires the root to have a feature, since the style is appended inside that
                // feature's element.
                m_kml.Feature.XmlElement.AppendChild(elStyle);
                m_identifiers[parameter] = new StyleNode(elStyle, this);
            }
            return id;
        }

        /// <summary>
        /// Unlike the color variant, this always creates a new style under a fresh GUID id and adds
        /// no color child. It returns that id with a leading "#".
        /// </summary>
        public string GetNewStyleUrl(string geometryStyle, string icon, double scale)
        {
            string id = Guid.NewGuid().ToString();
            string sty = "#" + id;

            XmlElement elStyle = base.XmlDocument.CreateElement("Style", "http://www.opengis.net/kml/2.2");
            elStyle.SetAttribute("id", id);
            XmlElement elLineStyle = base.XmlDocument.CreateElement(geometryStyle, "http://www.opengis.net/kml/2.2");

            if (!string.IsNullOrEmpty(icon))
            {
                XmlElement elIconStyle = base.XmlDocument.CreateElement("Icon", "http://www.opengis.net/kml/2.2");
                XmlElement elHref = base.XmlDocument.CreateElement("href", "http://www.opengis.net/kml/2.2");
                elHref.InnerText = icon;
                elIconStyle.AppendChild(elHref);
                elLineStyle.AppendChild(elIconStyle);

                XmlElement elScale = base.XmlDocument.CreateElement("scale", "http://www.opengis.net/kml/2.2");
                elScale.InnerText = scale.ToString(System.Globalization.CultureInfo.InvariantCulture);
                elLineStyle.AppendChild(elScale);
            }

            elStyle.AppendChild(elLineStyle);

            m_kml.Feature.XmlElement.AppendChild(elStyle);
            m_identifiers[id] = new StyleNode(elStyle, this);
            return sty;
        }

        /// <summary>
        /// Returns a detached Style element with no id. It is neither appended to the document nor
        /// registered, so placing it is up to the caller.
        /// </summary>
        public XmlElement GetStyle(string geometryStyle, string icon, double scale, string imageLink, Color color)
        {
            XmlElement elStyle = base.XmlDocument.CreateElement("Style", "http://www.opengis.net/kml/2.2");
            XmlElement elLineStyle = base.XmlDocument.CreateElement(geometryStyle, "http://www.opengis.net/kml/2.2");

            // Color, icon and scale are all written only when an icon is given; without one the
            // style holds only an empty geometryStyle element.
            if (!string.IsNullOrEmpty(icon))
            {
                byte b;
                b = color.A;
                string parameter = b.ToString("X2") + color.B.ToString("X2") + color.G.ToString("X2") + color.R.ToString("X2");
                XmlElement elColor = base.XmlDocument.CreateElement("color", "http://www.opengis.net/kml/2.2");
                elColor.InnerText = parameter;
                elLineStyle.AppendChild(elColor);

                XmlElement elIconStyle = base.XmlDocument.CreateElement("Icon", "http://www.opengis.net/kml/2.2");
                XmlElement elHref = base.XmlDocument.CreateElement("href", "http://www.opengis.net/kml/2.2");
                elHref.InnerText = icon;
                // When present, imageLink is placed before href inside the Icon element.
                if (!string.IsNullOrEmpty(imageLink))
                {
                    XmlElement elLink = base.XmlDocument.CreateElement("imageLink", "http://www.opengis.net/kml/2.2");
                    elLink.InnerText = imageLink;
                    elIconStyle.AppendChild(elLink);
                }
                elIconStyle.AppendChild(elHref);
                elLineStyle.AppendChild(elIconStyle);

                XmlElement elScale = base.XmlDocument.CreateElement("scale", "http://www.opengis.net/kml/2.2");
                elScale.InnerText = scale.ToString(System.Globalization.CultureInfo.InvariantCulture);
                elLineStyle.AppendChild(elScale);
            }

            elStyle.AppendChild(elLineStyle);

            return elStyle;
        }
    }
}
