/*
 * Keeps a KML container element and a list of its direct feature children in step. The constructor
 * fills the list from the existing child elements. Each mutator then changes both the list and the
 * XML, so the features keep the same relative order in each. InsertChild relies on that order: it
 * places the new element before the XML of the feature now at the target index. ReorderAfter and
 * ReorderBefore are built from RemoveChild followed by InsertChild or AppendChild. The XML element
 * may also hold non-feature children, such as a name or a Style, which the list ignores.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;

using DebugHelpers;

namespace Kml {
    /// <summary>
    /// Represents a &lt;Folder&gt; or a &lt;Document&gt; kml node
    /// </summary>
    public abstract class ContainerNode : FeatureNode {
        /// <summary>
        /// Holds only feature children, in document order; non-feature elements of m_xml are not
        /// listed here.
        /// </summary>
        private List<FeatureNode> m_features;

        public FeatureNode[] Features {
            // ToArray returns a new array, so callers cannot add or remove features through it;
            // the mutators below must be used so the XML changes too.
            get { return m_features.ToArray(); }
        }

        /// <summary>
        /// adds a &lt;style&gt; node with a his element &lt;listStyle&gt; and 
        /// adds an element &lt;listItemType&gt; to the &lt;ListStyle&gt; with checkHideChildren value
        /// </summary>
        public bool HideChildren {
            // Only true has an effect: each true appends another Style/ListStyle/listItemType
            // subtree at the end of the element, and false leaves the XML unchanged.
            set {
                if (value) { 
                    XmlElement styleNode = m_document.XmlDocument.CreateElement(KmlUtils.style, KmlUtils.kmlnsURI);
                    XmlElement listStyleNode = m_document.XmlDocument.CreateElement(KmlUtils.listStyle, KmlUtils.kmlnsURI);
                    XmlElement listItemTypeNode = m_document.XmlDocument.CreateElement(KmlUtils.listItemType, KmlUtils.kmlnsURI);
                    listItemTypeNode.InnerText = KmlUtils.checkHideChildren;
                    listStyleNode.AppendChild(listItemTypeNode);
                    styleNode.AppendChild(listStyleNode);
                    m_xml.AppendChild(styleNode);
                }                
            }
        }

        public ContainerNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {
            m_features = new List<FeatureNode>();

            // Only direct children are scanned; text, comments and other non-element nodes fail
            // the cast below and are skipped.
            foreach (XmlNode temp in xml.ChildNodes) {
                XmlElement child = temp as XmlElement;
                if (child == null) continue;

                // TryCreate gives null for elements it does not turn into a feature, and those
                // stay out of the list.
                FeatureNode feature = FeatureNode.TryCreate(child, doc);
                if (feature != null)
                    m_features.Add(feature);
            }
        }

        /// <summary>
        /// Returns true if this container has the feature as direct child
        /// </summary>
        public bool Exists(FeatureNode feature) {
            // Only the list of direct children is searched, so features inside nested containers
            // are not found.
            return m_features.Contains(feature);
        }

        /// <summary>
        /// Both stores get the feature at the end; in the XML it lands after every existing child,
        /// including non-feature ones.
        /// </summary>
        public void AppendChild(FeatureNode feature) {
            m_features.Add(feature);
            m_xml.AppendChild(feature.XmlElement);
        }

        /// <summary>
        /// Insert the feature in the given position
        /// </summary>
        public void InsertChild(int position, FeatureNode feature) {
            // position may equal Count, which means append; the range check goes through
            // DebugHelper.Assert.
            DebugHelper.Assert<ArgumentException>((position >= 0 && position <= m_features.Count), "Invalid inxed for insertion");
            if (position == m_features.Count) {
                AppendChild(feature);
                return;
            }
            // The feature now at position is the XML anchor, so inserting before its element keeps
            // list index and XML order matching; with [A,B,C] and position 1, the new element goes
            // in before B's element.
            FeatureNode berlin = m_features[position];
            m_features.Insert(position, feature);
            m_xml.InsertBefore(feature.XmlElement, berlin.XmlElement);
        }

        public void RemoveChild(FeatureNode feature) {
            // The membership check goes through DebugHelper.Assert before both the list and the
            // XML drop the feature.
            DebugHelper.Assert<ArgumentException>(m_features.Contains(feature), "Attempt to remove an unexisting feature");
            m_features.Remove(feature);
            m_xml.RemoveChild(feature.XmlElement);
        }

        public void ReorderAfter(FeatureNode feature, FeatureNode afterThis) {
            DebugHelper.Assert<ArgumentException>(feature != afterThis, "Attempt to reorder identical features");
            DebugHelper.Assert<ArgumentException>(m_features.Contains(feature) && m_features.Contains(afterThis), "Attempt to reorder unexisting features");

            // Removal comes first, so the index of afterThis is measured in the list without
            // feature. With [A,B,C], ReorderAfter(A,B) removes A to give [B,C], finds B at 0 and
            // inserts at 1, giving [B,A,C]. ReorderAfter(A,C) finds C at 1, the last index, and
            // appends, giving [B,C,A].
            RemoveChild(feature);
            int index = m_features.IndexOf(afterThis);
            if (index == m_features.Count - 1) {
                AppendChild(feature);
                return;
            }
            InsertChild(index + 1, feature);
        }

        public void ReorderBefore(FeatureNode feature, FeatureNode beforeThis) {
            DebugHelper.Assert<ArgumentException>(feature != beforeThis, "Attempt to reorder identical features");
            DebugHelper.Assert<ArgumentException>(m_features.Contains(feature) && m_features.Contains(beforeThis), "Attempt to reorder unexisting features");

            // Removing first shifts later indices down, so looking up beforeThis afterwards gives
            // the right slot; [A,B,C] with ReorderBefore(C,A) removes C, finds A at 0 and inserts
            // there, giving [C,A,B].
            RemoveChild(feature);
            int index = m_features.IndexOf(beforeThis);
            InsertChild(index, feature);
        }
    }
}
