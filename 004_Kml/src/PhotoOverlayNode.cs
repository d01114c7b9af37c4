/*
 * Wraps a KML PhotoOverlay element and builds typed wrappers for its Icon, Point, Camera and
 * ViewVolume children at construction. Create assembles a new element from existing wrappers and
 * then runs the same constructor. The children must therefore be appended before construction, or
 * the lookups would not find them.
 */
using System;

using System.Xml;

using Geometry;
using DebugHelpers;

namespace Kml {
    /// <summary>
    /// Represents a &lt;PhotoOverlay&gt; kml node
    /// </summary>
    public class PhotoOverlayNode : FeatureNode {
        private IconNode m_icon;
        private CameraNode m_camera;
        private ViewVolumeNode m_viewVolume;
        private PointNode m_point;

        public IconNode Icon { get { return m_icon; } }
        public PointNode Point { get { return m_point; } }

        public PhotoOverlayNode(XmlElement xml, KmlDocument doc)
            : base(xml, doc) {
            // Each lookup takes the first direct child with the given name, and the assertion
            // checks only that one was found; further children with the same name are ignored.
            XmlNode temp = m_document.FindNodeAtFirstLevel(m_xml, KmlUtils.icon);
            DebugHelper.Assert<ArgumentException>(temp != null, "Requires exactly 1 icon");
            m_icon = new IconNode(temp as XmlElement, doc);

            temp = m_document.FindNodeAtFirstLevel(m_xml, KmlUtils.point);
            DebugHelper.Assert<ArgumentException>(temp != null, "Requires exactly 1 point");
            m_point = new PointNode(temp as XmlElement, doc);

            temp = m_document.FindNodeAtFirstLevel(m_xml, KmlUtils.cameraNode);
            DebugHelper.Assert<ArgumentException>(temp != null, "Camera node is required");
            m_camera = new CameraNode(temp as XmlElement, doc);

            temp = m_document.FindNodeAtFirstLevel(m_xml, KmlUtils.viewVolume);
            DebugHelper.Assert<ArgumentException>(temp != null, "ViewVolume node is required");
            m_viewVolume = new ViewVolumeNode(temp as XmlElement, doc);

        }

        public static PhotoOverlayNode Create(KmlDocument document, string id, PointNode point, IconNode photo, CameraNode camera, ViewVolumeNode viewVolume) {
            XmlElement node = document.XmlDocument.CreateElement(KmlUtils.photoOverlay, KmlUtils.kmlnsURI);
            // Appending moves each wrapper's element under the new PhotoOverlay. The constructor
            // then makes new IconNode, PointNode, CameraNode and ViewVolumeNode objects over these
            // same elements rather than keeping the passed-in wrappers.
            node.AppendChild(point.XmlElement);
            node.AppendChild(photo.XmlElement);
            node.AppendChild(camera.XmlElement);
            node.AppendChild(viewVolume.XmlElement);

            PhotoOverlayNode n = new PhotoOverlayNode(node, document);
            n.Id = id;
            return n;
        }
    }
}
