/*
 * Wraps a MultiGeometry element and builds a child geometry, in document order, for each direct
 * child element that GeometryNode.TryCreate recognizes. Other nodes are skipped.
 */
using System.Xml;
using System.Collections.Generic;

namespace Kml
{
    /// <summary>
    /// Represents an aggregate of <see cref="GeometryNode">GeometryNode</see>
    /// </summary>
    public class MultiGeometryNode : GeometryNode {
        public MultiGeometryNode(XmlElement xml, KmlDocument doc) : base(xml, doc) {
            foreach(XmlNode x in xml.ChildNodes) {
                XmlElement el = x as XmlElement;
                if (el != null) {
                    GeometryNode g = GeometryNode.TryCreate(el, doc);
                    if (g != null) {
                        m_nodes.Add(g);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new array on every call, so changing it does not affect the node.
        /// </summary>
        public GeometryNode[] Nodes {
            get { return m_nodes.ToArray(); }
        }

        #region members

        private List<GeometryNode> m_nodes = new List<GeometryNode>();
        #endregion
    }
}
