/*
 * Dictionary of string keys and values that writes itself as XML, with one child element per key
 * that is named after the key and holds the value as text, all wrapped in an element named by
 * RootElementName. ReadXml consumes the serializer's outer element, then that wrapper, then each
 * entry, and adds entries with Add, so a repeated key throws.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace ManagedUtils
{
    [XmlRoot("dictionary")]
    public class SerializableDictionary : Dictionary<string, string>, IXmlSerializable
    {
        /// <summary>
        /// Only WriteXml uses this name; ReadXml accepts a wrapper element of any name.
        /// </summary>
        private string m_rootElementName = "dictionary";
        public string RootElementName
        {
            get { return m_rootElementName; }
            set { m_rootElementName = value; }
        }
        #region IXmlSerializable Members
        
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // An empty outer element has no children and no end tag, so once Read has passed it
            // there is nothing left to consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();

            if (wasEmpty)
                return;

            // Reads a second start element, which matches the inner root element that WriteXml
            // nests inside the serializer's own element; an empty one has no end tag of its own.
            bool innerWasEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            // Each entry is a start tag, its text and an end tag; MoveToContent skips whitespace
            // so that the loop stops on the wrapper's end tag.
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                string key = reader.Name;
                reader.ReadStartElement();

                string value = reader.ReadString();
                this.Add(key, value);

                reader.ReadEndElement();
                reader.MoveToContent();
            }
            if (!innerWasEmpty)
                reader.ReadEndElement();
            reader.ReadEndElement();
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(m_rootElementName);
            foreach (string key in this.Keys)
            {
                writer.WriteStartElement(key.ToString());
                writer.WriteValue(this[key]);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion
    }
}
