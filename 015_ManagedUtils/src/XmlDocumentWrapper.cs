/*
 * Wraps an XmlDocument with an XmlNamespaceManager built over the document's name table, so XPath
 * lookups can use the prefixes given at construction. The lookups select by an XPath expression
 * relative to a given node: the static forms take any namespace manager, and the instance forms
 * pass the wrapper's own. CreateOrUpdateChildElement uses the single-node lookup to keep a child
 * element in step with a value, adding, rewriting or removing it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DebugHelpers;

namespace ManagedUtils {
    public class XmlDocumentWrapper {
        protected System.Xml.XmlNamespaceManager m_namespaceManager;
        protected XmlDocument m_document;
        public XmlDocument XmlDocument {
            get {
                return m_document;
            }
        }
        public XmlDocumentWrapper(XmlDocument document, System.Collections.Generic.KeyValuePair<string, string>[] namespaces) {
            m_document = document;
            // The manager must share the document's NameTable so that its prefix and URI strings
            // match the document's atomized names.
            m_namespaceManager = new XmlNamespaceManager(m_document.NameTable);
            // A null array leaves the manager with only its built-in prefixes, so prefixed names
            // in later lookups will fail to resolve.
            if (namespaces != null) {
                foreach (System.Collections.Generic.KeyValuePair<string, string> kvp in namespaces) {
                    m_namespaceManager.AddNamespace(kvp.Key, kvp.Value);
                }
            }
        }
        public static System.Xml.XmlNodeList FindNodesAtFirstLevel(System.Xml.XmlNode node, System.Xml.XmlNamespaceManager namespaceManager, string nodeName) {
            XmlNodeList nodes = node.SelectNodes(nodeName, namespaceManager);
            foreach (XmlNode nodeFound in nodes) {
                // Every match must be an element; attribute or text matches from an XPath like
                // "@id" trip this assertion.
                DebugHelper.Assert<InvalidOperationException>((nodeFound as XmlElement) != null, "Node is not an Xml element");
            }
            return node.SelectNodes(nodeName, namespaceManager);
        }
        public XmlNodeList FindNodesAtFirstLevel(System.Xml.XmlNode node, string nodeName) {
            return FindNodesAtFirstLevel(node, m_namespaceManager, nodeName);
        }

        public static System.Xml.XmlNode FindNodeAtFirstLevel(System.Xml.XmlNode node, XmlNamespaceManager namespaceManager, string nodeName) {
            XmlNodeList nodes = node.SelectNodes(nodeName, namespaceManager);
            // More than one match is treated as an error rather than picking the first.
            DebugHelper.Assert<InvalidOperationException>(nodes.Count < 2, "Multiple nodes occurrences were found");
            if (nodes.Count == 0) {
                return null;
            } else {
                DebugHelper.Assert<InvalidOperationException>((nodes[0] as XmlElement) != null, "Node is not an Xml element");
                return nodes[0];
            }
        }
        /// <summary>
        /// Virtual, so a subclass can change the lookup that CreateOrUpdateChildElement relies on.
        /// </summary>
        public virtual XmlNode FindNodeAtFirstLevel(XmlNode node, string nodeName) {
            return FindNodeAtFirstLevel(node, m_namespaceManager, nodeName);
        }

        public void CreateOrUpdateChildElement(System.Xml.XmlElement xml, string namespaceURI, string name, object o) {
            // Technique: Attempt to "find" the child node.  If it exists,
            // if destination is null, we delete it.  Otherwise we update it
            // if destination is not null.  If it doesn't exist, and
            // destination is not null, we create the element.
            XmlNode childElement = FindNodeAtFirstLevel(xml, name);
            if (childElement == null) {
                if (o == null) return; // nothing to do
                XmlElement addedChild = m_document.CreateElement(name, namespaceURI);
                // The text comes from ToString, so numbers follow the current culture's
                // formatting.
                addedChild.InnerText = o.ToString();
                xml.AppendChild(addedChild);
            } else {
                if (o == null) {
                    xml.RemoveChild(childElement);
                } else {
                    XmlElement childElementToUpdate = childElement as XmlElement;
                    DebugHelper.Assert<InvalidOperationException>(childElementToUpdate != null, "Not an XmlElement?!?!");
                    childElementToUpdate.InnerText = o.ToString();
                }
            }
        }
    }
}
