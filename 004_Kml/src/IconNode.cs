using System;
using System.Xml;
using ManagedUtils;

namespace Kml
{
    public class IconNode : ObjectNode {
        private string m_image;

        private string m_imageLink;
        public IconNode(XmlElement xml, KmlDocument doc) : base(xml, doc) {
            // image link is mandatory
            XmlNode node = m_document.FindNodeAtFirstLevel(m_xml, "href");
            DebugHelpers.DebugHelper.Assert<ArgumentException>(node != null, "Exactly 1 image href is required");
            XmlElement hrefElement = node as XmlElement;

            // load image
            m_image = hrefElement.InnerText.Trim();

            node = m_document.FindNodeAtFirstLevel(m_xml, "imageLink");
            // imageLink is optional; when it is absent, ImageLink stays null.
            if(node != null) {
                XmlElement imageLinkElement = node as XmlElement;
                m_imageLink = imageLinkElement.InnerText.Trim();
            }
        }

        #region Icon api
        /// <summary>
        /// String that defines either an inline image, 
        /// a file on the local filesystem, or an image at a remote location. 
        /// If the icon element is missing or its href subelement is empty, 
        /// Google Earth uses the default icon. Other optional elements of the Icon element 
        /// define how to look for the icon (that is, if the icon is inside a .kmz file or 
        /// is somewhere else outside the .kmz file, or apply some layout).
        /// </summary>
        public string Image { get { return m_image; } }

        /// <summary>
        /// Makes the icon appear over the image;
        /// only if the image is overlapped.
        /// </summary>
        public string ImageLink { get { return m_imageLink; } }
        #endregion

        /// <summary>
        /// Creates a new icon node object.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="id"></param>
        /// <param name="image">The icon</param>
        /// <returns></returns>
        public static IconNode Create(KmlDocument document, string id, string image){
            XmlElement element = document.XmlDocument.CreateElement("Icon", "http://www.opengis.net/kml/2.2");
            XmlElement hrefelement = document.XmlDocument.CreateElement("href", "http://www.opengis.net/kml/2.2");
            // The image path is stored exactly as given. KmlHelper passes only the file name so
            // that it resolves inside the archive.
            hrefelement.InnerText = image;

            element.AppendChild(hrefelement);

            IconNode ret = new IconNode(element, document);
            ret.Id = id;
            return ret;
        }
    }
}
