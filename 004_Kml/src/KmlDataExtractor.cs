/*
 * Loads a KML document from text and extracts flat lists from its feature tree: waypoints, tracks,
 * polygons, ground overlays, and the longitude/latitude bounds. Each public getter creates a new
 * accumulator and passes it to a depth-first walk that starts at the root feature. The walk calls
 * the accumulator once for each placemark, or once for each non-container feature in the
 * ground-overlay case, in document order. It then calls End exactly once. Accumulators keep all
 * their state to themselves, so every getter rereads the same loaded document independently. Style
 * lookups go through KmlUtils against that document.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Globalization;
using ManagedUtils;
using Geometry;
using System.Collections.Generic;

namespace Kml
{
    /// <summary>
    /// Extracts interesing data from a KML (KMZ)
    /// Preserves the structure of KML file.
    /// </summary>
    public class KmlDataExtractor
    {
        /// <summary>
        /// The whole document is parsed once, here. A gx-prefixed element anywhere below the root,
        /// other than altitudeMode, MultiTrack or Track, adds a single warning but does not stop
        /// loading.
        /// </summary>
        public KmlDataExtractor(TextReader tr) {
            m_kml = KmlDocument.Create(tr);

            if (HasGoogleExtensions(m_kml.XmlDocument.DocumentElement)) {
                Warnings.AddWarning("Unknown Google extensions");
            }
        }

        /// <summary>
        /// Finds bounds nodes; middle points of for data will not
        /// </summary>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="right"></param>
        /// <param name="bottom"></param>
        public void GetBounds(out double left, out double top, out double right, out double bottom) {
            // The extremes start so that the first coordinate replaces all four. With no usable
            // coordinates, left stays double.MaxValue and right stays double.MinValue, so left >
            // right signals an empty result. Example: points (10,50) and (12,48) give left 10,
            // right 12, top 50, bottom 48.
            BoundsCalculator boundsCalculator = new BoundsCalculator();
            StartRecursion(boundsCalculator);
            left = boundsCalculator.m_left;
            top = boundsCalculator.m_top;
            right = boundsCalculator.m_right;
            bottom = boundsCalculator.m_bottom;
        }

        /// <summary>
        /// Extracts simple tracks structure.
        /// </summary>
        /// <returns></returns>
        public List<PointDataSet> GetTracks() {
            //returning list
            TracksAccumulator acc = new TracksAccumulator(m_kml);
            // Each line-like geometry becomes its own set during the walk, so End has nothing left
            // to add.
            StartRecursion(acc);
            return acc.m_tracks;
        }

        /// <summary>
        /// Extracts simple waypoints structure. Each point is expanded.
        /// </summary>
        /// <returns></returns>
        public List<PointDataSet> GetWaypoints() {
            //returning list
            WaypointsAccumulator acc = new WaypointsAccumulator(m_kml);
            // Waypoints are grouped by containing folder. The last group is added only in End,
            // which StartRecursion calls after the walk.
            StartRecursion(acc);
            return acc.m_waypoints;
        }

        /// <summary>
        /// Extracts simple polygons structure.
        /// </summary>
        public List<PointDataSet> GetPolygons() {
            // Only polygon geometries produce sets here; points and lines are ignored.
            PolygonsAccumulator acc = new PolygonsAccumulator(m_kml);
            StartRecursion(acc);
            return acc.m_polygons;
        }

        /// <summary>
        /// Extracts ground overlay data
        /// </summary>
        public List<PointDataSet> GetGroundOverlays() {
            // Ground overlays are not placemarks, so this walk visits every non-container feature
            // instead of placemarks only.
            GroundOverlaysAccumulator acc = new GroundOverlaysAccumulator();
            StartAllNodeRecursion(acc);
            return acc.m_groundOverlays;
        }

        // starts recursion 
        private void StartRecursion<T>(T callback) where T : AllPlaceMarksCallback {
            // The root feature may be a container, a single placemark, or neither. In the last
            // case no Callback runs, but End still does.
            ContainerNode parent = m_kml.Kml.Feature as ContainerNode;
            if (parent != null) {
                ForAllPlacemarks(parent, callback);
            } else {
                PlacemarkNode place = m_kml.Kml.Feature as PlacemarkNode;
                if (place != null) {
                    // parent is null here because the container cast failed, so a root placemark
                    // is reported with no container.
                    callback.Callback(place, parent);
                }
            }
            // End runs once, after every Callback, so accumulators that hold pending data can
            // flush it.
            callback.End();
        }

        // start recursions for all kml-nodes
        private void StartAllNodeRecursion<T>(T callback) where T : AllNodesCallback {
            ContainerNode topParent = m_kml.Kml.Feature as ContainerNode;
            if (topParent == null) {
                // A non-container root, even a null one, is passed as it is with no parent.
                // GroundOverlaysAccumulator ignores anything that is not a ground overlay.
                callback.Callback(m_kml.Kml.Feature, null);
            } else {
                ForAllNodes(topParent, callback);
            }
            callback.End();
        }

        //all placemarks iterator
        private void ForAllPlacemarks<T>(ContainerNode container, T callback) where T : AllPlaceMarksCallback {
            if (container == null) {
                return;
            }
            // Depth-first in document order: all placemarks of a nested container are visited
            // before its next sibling. Features that are neither placemarks nor containers are
            // skipped.
            foreach (FeatureNode f in container.Features) {
                if (f is PlacemarkNode) {
                    // The direct container is passed, not the root, so accumulators can group
                    // results by folder.
                    callback.Callback(f as PlacemarkNode, container);
                } else if (f is ContainerNode) {
                    ForAllPlacemarks(f as ContainerNode, callback);
                }
            }
        }

        //all nodes iterator
        private void ForAllNodes<T>(ContainerNode container, T callback) where T : AllNodesCallback {
            if (container == null) {
                return;
            }
            foreach (FeatureNode f in container.Features) {
                // Containers themselves never reach the callback. Every other feature does,
                // together with its immediate container.
                if (f is ContainerNode) {
                    ForAllNodes(f as ContainerNode, callback);
                } else {
                    callback.Callback(f, container);
                }
            }
        }

        // checks to see if there are any google extensions in the document of KML
        private static bool HasGoogleExtensions(XmlNode root) {
            // Enumerating an XmlNode yields its child nodes, so this loop checks the names of the
            // direct children only. The root's own name is never checked.
            foreach (XmlNode n in root) {
                if (n.Name.StartsWith("gx")) {
                    // These three gx elements are accepted without a warning.
                    if (n.Name != "gx:altitudeMode" && n.Name != "gx:MultiTrack" && n.Name != "gx:Track") { 
                        return true;
                    } 
                }
            }
            // Each child is then searched the same way, which covers any depth. The first match
            // ends the whole search.
            foreach (XmlNode n in root.ChildNodes) {
                if (HasGoogleExtensions(n)) {
                    return true;
                }
            }
            return false;
        }

        #region members

        //loaded document: data extraction is based on XML loading
        private KmlDocument m_kml;

        #endregion

        #region Callback interfaces
        /// <summary>
        /// Receives each placemark with its direct container, then one End call after the last
        /// placemark.
        /// </summary>
        interface AllPlaceMarksCallback {
            void Callback(PlacemarkNode plmk, ContainerNode parent);
            void End();
        }

        /// <summary>
        /// Same contract as AllPlaceMarksCallback, but called for every non-container feature.
        /// </summary>
        interface AllNodesCallback {
            void Callback(FeatureNode node, ContainerNode parent);
            void End();
        }
        #endregion

        /// <summary>
        /// Collects single-coordinate placemarks into one point set for each run of consecutive
        /// placemarks that share a container. Points wait in a pending list until the container
        /// changes or End runs.
        /// </summary>
        private class WaypointsAccumulator : AllPlaceMarksCallback {
            private KmlDocument m_kml;
            
            /// <summary>
            /// Container of the pending points. It is null until the first accepted placemark with
            /// a non-null parent arrives.
            /// </summary>
            private ContainerNode current_parent;

            //pending color to apply to points since
            // folder comes before all points
            private Color pendingColor = new Color();

            //pending marker cons
            private string icon = "";

            //optional icon image source
            private string imageLink = "";

            //marker scale factor
            private double scale = 1.0;

            //the result
            public List<PointDataSet> m_waypoints = new List<PointDataSet>();

            //temporarily
            private List<PointData> points = new List<PointData>();

            public WaypointsAccumulator(KmlDocument kml) {
                this.m_kml = kml;
                m_waypoints = new List<PointDataSet>();
            }

            //adds pending points list to result
            public void End() {
                // Skipping an empty list means a document without usable points yields no set at
                // all.
                if (points.Count == 0) {
                    return;
                }
                // current_parent is null only when the root itself is a placemark: the set then has
                // no name and no description.
                m_waypoints.Add(new PointDataSet(XmlUtils.HTML2Text(current_parent == null ? null : current_parent.Name), XmlUtils.HTML2Text(current_parent == null ? null : current_parent.Description), points, pendingColor, icon, scale));
                points = new List<PointData>();
            }

            public void Callback(PlacemarkNode plmk, ContainerNode parent) {
                //potential points to be added
                List<BaseGeometryNode> potentials = new List<BaseGeometryNode>();

                if (plmk.Geometry is BaseGeometryNode) {
                    BaseGeometryNode potential = plmk.Geometry as BaseGeometryNode;
                    // A lone geometry must have exactly one coordinate. Lines and rings return
                    // here, before the container bookkeeping, so they do not end the current run.
                    if (potential.Coordinates.Length != 1) {
                        return; // point expected, but new geometry found
                    }
                    potentials.Add(plmk.Geometry as BaseGeometryNode);

                } else if (plmk.Geometry is MultiGeometryNode) {
                    MultiGeometryNode multi = plmk.Geometry as MultiGeometryNode;
                    // All base geometries of the MultiGeometry are gathered, whatever their size.
                    // Members that are not BaseGeometryNode are skipped.
                    foreach (GeometryNode g in multi.Nodes) {
                        BaseGeometryNode potential = g as BaseGeometryNode;

                        if (potential == null) {
                            continue;
                        }
                        potentials.Add(potential);
                    }
                } else {
                    // Placemarks with no geometry, or with any other geometry kind, are ignored.
                    return;
                }
                // for case when folder comes after contained elements
                if (!object.Equals(current_parent, parent)) {  // update current folder reference

                    // add pending points to resulting list
                    if (points.Count != 0) {
                        // The flushed set is labeled with the previous container. It still carries
                        // the previous placemark's style, because the style fields are reset only
                        // after this block.
                        m_waypoints.Add(new PointDataSet(XmlUtils.HTML2Text(current_parent.Name), XmlUtils.HTML2Text(current_parent.Description), points, pendingColor, icon, scale));
                        points = new List<PointData>();
                    }
                    // A MultiGeometry placemark that yields no single points still switches the
                    // run to its own container.
                    current_parent = parent;
                }

                //icon of current placemark: nothing is kept from the previous one
                pendingColor = new Color();
                icon = "";
                imageLink = "";
                scale = 1.0;
                // Style is resolved per placemark. A styleUrl wins and supplies color, icon and
                // scale; otherwise the inline styles below are used.
                if (!string.IsNullOrEmpty(plmk.StyleUrl)) {
                    pendingColor = KmlUtils.GetColorFromStyleUrl(m_kml, plmk.StyleUrl);
                    icon = KmlUtils.GetIconFromStyleUrl(m_kml, plmk.StyleUrl);
                    scale = KmlUtils.GetScaleFromStyleUrl(m_kml, plmk.StyleUrl);
                } else {
                    // resolve style node(folder first, then placemark)
                    if (parent != null && parent.StyleNode != null) {
                        // A folder's inline style supplies only the icon href. The placemark's own
                        // inline style, if present, replaces it below.
                        icon = KmlUtils.GetTextFromNode(parent.StyleNode, "href");
                    }
                    if (plmk.StyleNode != null) {
                        pendingColor = KmlUtils.GetColorFromStyleNode(plmk.StyleNode, "IconStyle");
                        string temp = KmlUtils.GetTextFromNode(plmk.StyleNode, "Scale");
                        if (temp.Length != 0) {
                            // If the text does not parse, TryParse leaves scale at 0 rather than
                            // 1.0.
                            double.TryParse(temp, NumberStyles.Float, CultureInfo.InvariantCulture, out scale);
                        }
                        // href and imageLink are looked up from the placemark element itself, not
                        // only from its style node.
                        icon = KmlUtils.GetTextFromNode(plmk.XmlElement, "href");
                        imageLink = KmlUtils.GetTextFromNode(plmk.XmlElement, "imageLink");
                    }
                }

                // add points to pending list
                foreach (BaseGeometryNode potential in potentials) {
                    // The size is checked again here because MultiGeometry members were not
                    // filtered by size. Each point carries the placemark's name, description,
                    // time, icon and image link.
                    if (potential.Coordinates.Length == 1) {
                        points.Add(new PointData(XmlUtils.HTML2Text(plmk.Name), XmlUtils.HTML2Text(plmk.Description),
                            potential.Coordinates[0].lon, potential.Coordinates[0].lat, potential.Coordinates[0].elev, plmk.Time, icon, imageLink));
                    }
                }
            }
        }

        /// <summary>
        /// Turns every multi-coordinate geometry of a placemark into a separate set named after
        /// that placemark. A MultiGeometry with two lines therefore yields two sets with the same
        /// name.
        /// </summary>
        private class TracksAccumulator : AllPlaceMarksCallback {
            private KmlDocument m_kml;
            public List<PointDataSet> m_tracks = new List<PointDataSet>();
            public TracksAccumulator(KmlDocument kml) {
                this.m_kml = kml;
                m_tracks = new List<PointDataSet>();
            }

            #region IAllPlaceMarksCallback Members

            /// <summary>
            /// Sets are added inside Callback, so End has nothing to flush.
            /// </summary>
            public void End() {
                
            }

            public void Callback(PlacemarkNode plmk, ContainerNode parent) {
                //potential lines to be added
                List<BaseGeometryNode> potentials = new List<BaseGeometryNode>();

                if (plmk.Geometry is BaseGeometryNode) {
                    BaseGeometryNode potential = plmk.Geometry as BaseGeometryNode;
                    // Exactly one coordinate means a point, which is left to the waypoint
                    // extraction.
                    if (potential.Coordinates.Length == 1) {
                        return; // line expected, but point found
                    }
                    potentials.Add(plmk.Geometry as BaseGeometryNode);

                } else if (plmk.Geometry is MultiGeometryNode) {
                    MultiGeometryNode multi = plmk.Geometry as MultiGeometryNode;
                    foreach (GeometryNode g in multi.Nodes) {
                        BaseGeometryNode potential = g as BaseGeometryNode;

                        if (potential == null) {
                            continue;
                        }
                        potentials.Add(potential);
                    }
                } else {
                    return;
                }

                foreach (BaseGeometryNode potential in potentials) {
                    if (potential.Coordinates.Length != 1) {
                        // add points to resulting list
                        List<PointData> points = new List<PointData>();
                        foreach (PointGeo p in potential.Coordinates) {
                            // Track points get no name, description, icon or link, and
                            // DateTime.MinValue as their time.
                            points.Add(new PointData("", "", p.lon, p.lat, p.elev, DateTime.MinValue , "", ""));
                        }

                        // Color lookup order: styleUrl first, then inline LineStyle, then the
                        // defaults of the three-argument PointDataSet constructor.
                        if (!string.IsNullOrEmpty(plmk.StyleUrl)) {
                            Color c = KmlUtils.GetColorFromStyleUrl(m_kml, plmk.StyleUrl);
                            m_tracks.Add(new PointDataSet(XmlUtils.HTML2Text(plmk.Name), XmlUtils.HTML2Text(plmk.Description), points, c, "", 1.0));
                        } else if (plmk.StyleNode != null) {
                            // color is defined locally
                            Color c = KmlUtils.GetColorFromStyleNode(plmk.StyleNode, "LineStyle");
                            m_tracks.Add(new PointDataSet(XmlUtils.HTML2Text(plmk.Name), XmlUtils.HTML2Text(plmk.Description), points, c, "", 1.0));
                        } else {
                            m_tracks.Add(new PointDataSet(XmlUtils.HTML2Text(plmk.Name), XmlUtils.HTML2Text(plmk.Description), points));
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Adds one set for each polygon, built only from that polygon's outer boundary
        /// coordinates.
        /// </summary>
        private class PolygonsAccumulator : AllPlaceMarksCallback {
            private KmlDocument m_kml;
            public List<PointDataSet> m_polygons = new List<PointDataSet>();

            public PolygonsAccumulator(KmlDocument kml) {
                this.m_kml = kml;
                m_polygons = new List<PointDataSet>();
            }

            #region IAllPlaceMarksCallback Members

            public void End() {
                
            }

            public void Callback(PlacemarkNode plmk, ContainerNode parent) {
                // A MultiGeometry is expanded one level only. A MultiGeometry nested inside it
                // fails the PolygonNode cast in AddGeometry and is dropped.
                MultiGeometryNode multi = plmk.Geometry as MultiGeometryNode;
                if (multi != null) {
                    foreach(GeometryNode g in multi.Nodes) {
                        AddGeometry(g, plmk);
                    }
                    return;
                }

                AddGeometry(plmk.Geometry, plmk);
            }

            private void AddGeometry(GeometryNode inputGeom, PlacemarkNode plmk) {
                PolygonNode polygon = inputGeom as PolygonNode;
                if (polygon == null) {
                    return;
                }

                BaseGeometryNode outerBoundaryNode = polygon.OuterBoundary;
                if (outerBoundaryNode == null) {
                    // A polygon without an outer boundary contributes nothing.
                    return;
                }

                // add points to resulting list
                List<PointData> points = new List<PointData>();
                foreach (PointGeo p in outerBoundaryNode.Coordinates) {
                    points.Add(new PointData("", "", p.lon, p.lat, p.elev, DateTime.MinValue, "", ""));
                }

                // Uses the same color order as tracks, except that the inline lookup reads
                // PolyStyle.
                if (!string.IsNullOrEmpty(plmk.StyleUrl)) {
                    Color c = KmlUtils.GetColorFromStyleUrl(m_kml, plmk.StyleUrl);
                    m_polygons.Add(new PointDataSet(XmlUtils.HTML2Text(plmk.Name), XmlUtils.HTML2Text(plmk.Description), points, c, "", 1.0));
                } else if (plmk.StyleNode != null) {
                    // color is defined locally
                    Color c = KmlUtils.GetColorFromStyleNode(plmk.StyleNode, "PolyStyle");
                    m_polygons.Add(new PointDataSet(XmlUtils.HTML2Text(plmk.Name), XmlUtils.HTML2Text(plmk.Description), points, c, "", 1.0));
                } else {
                    m_polygons.Add(new PointDataSet(XmlUtils.HTML2Text(plmk.Name), XmlUtils.HTML2Text(plmk.Description), points));
                }
            }

            #endregion
        }

        /// <summary>
        /// Groups ground overlays by their direct container and emits one set per group, holding an
        /// image name and a rectangle for each overlay.
        /// </summary>
        private class GroundOverlaysAccumulator : AllNodesCallback {
            /// <summary>
            /// Both dictionaries use the same keys. The first holds the overlays in arrival order;
            /// the second holds the set they are written into at End.
            /// </summary>
            private Dictionary<string, List<GroundOverlayNode>> m_nodes = new Dictionary<string, List<GroundOverlayNode>>();
            private Dictionary<string, PointDataSet> m_dataSets = new Dictionary<string, PointDataSet>();
            public List<PointDataSet> m_groundOverlays = new List<PointDataSet>();

            #region IAllNodesCallback Members

            public void Callback(Kml.FeatureNode node, Kml.ContainerNode parent) {
                GroundOverlayNode o = node as GroundOverlayNode;
                if (o == null) {
                    return;
                }

                // make search key for ground overlay
                string groupName = "";
                // The key joins the container's name, description and id with no separator, and C#
                // concatenation treats null parts as empty. Example: a folder named "Maps" with no
                // description and id "f1" gives "Mapsf1".
                if (parent != null) {
                    groupName += parent.Name;
                }
                if (parent != null) {
                    groupName += parent.Description;
                }
                if (parent != null) {
                    groupName += parent.Id;
                }
                // A root-level overlay, or one whose container has all three parts empty, goes
                // into the shared "GroundOverlay" group.
                if (groupName.Length == 0) {
                    groupName = "GroundOverlay";
                }

                // add nodes with the same search key to a new or existing list
                if (!m_nodes.ContainsKey(groupName)) {
                    m_nodes[groupName] = new List<GroundOverlayNode>();
                    // The set takes its name, description and draw order from the first overlay of
                    // its group. Later overlays only add images and rectangles.
                    m_dataSets[groupName] = new PointDataSet(o.Name, o.Description, new List<PointData>(), new List<string>(), new List<RectGeo>(), o.DrawOrder);
                }

                m_nodes[groupName].Add(o);
            }

            public void End() {
                // sort ground overlay nodes into points and rects structures
                foreach (string key in m_nodes.Keys) {
                    foreach (GroundOverlayNode gon in m_nodes[key]) {
                        // Image names and rectangles are appended in the same order, so index i of
                        // both lists describes the same overlay.
                        m_dataSets[key].imageNames.Add(gon.Icon.Image);
                        m_dataSets[key].georef.Add(gon.Box.Rect);
                    }

                    // Groups are emitted in the dictionary's enumeration order.
                    m_groundOverlays.Add(m_dataSets[key]);
                }
            }
            #endregion
        }

        #region BoundsCalculator
        /// <summary>
        /// Grows a longitude/latitude box over every placemark coordinate. Point and line
        /// geometries are read directly; polygons are read through their outer boundary.
        /// </summary>
        private class BoundsCalculator : AllPlaceMarksCallback {
            public double m_left = double.MaxValue;
            public double m_top = double.MinValue;
            public double m_right = double.MinValue;
            public double m_bottom = double.MaxValue;

            #region IAllPlaceMarksCallback Members

            public void End() {
                //does not matter
            }

            public void Callback(PlacemarkNode plmk, ContainerNode parent) {
                // supports boundary-sets and polygons
                BaseGeometryNode geometry = plmk.Geometry as BaseGeometryNode;
                // Other geometry kinds, including MultiGeometry, add a warning and are left out of
                // the bounds.
                if (geometry == null) {
                    PolygonNode polygon = plmk.Geometry as PolygonNode;
                    if (polygon == null) {
                        Warnings.AddWarning("Unsupported KML: unknown PlacemarkNode element type");
                        return;
                    }
                    geometry = polygon.OuterBoundary;
                    if (geometry == null) {
                        Warnings.AddWarning("Unsupported KML: unknown boundary element type");
                        return;
                    }
                }
                

                // expand bounds to contain the given placemark
                foreach (PointGeo point in geometry.Coordinates) {
                    // Longitude drives left and right, and latitude drives top and bottom, so top
                    // is the northernmost latitude.
                    m_right = Math.Max(point.lon, m_right);
                    m_left = Math.Min(point.lon, m_left);
                    m_top = Math.Max(point.lat, m_top);
                    m_bottom = Math.Min(point.lat, m_bottom);
                }
            }

            #endregion
        }
        #endregion
    }
}
