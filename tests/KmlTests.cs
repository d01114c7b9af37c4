/*
 * Checks both sides of the KML layer. KmlDataExtractor reads KML text and sorts it into tracks,
 * waypoint sets, polygons, ground overlays and overall bounds. KmlDocument, its node types and
 * KmlHelper build, reorder, style and save documents and KMZ archives. Several tests write with
 * the node model or KmlHelper and read the result back with the extractor or KmlDocument.Create,
 * so a change in the written form shows up in the read-side assertions. Warnings is static, so the
 * first test clears it before extracting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Geometry;
using Kml;
using Xunit;

namespace Tests
{
    public class KmlTests
    {
        /// <summary>
        /// Gives every test the same entry point, whether the KML comes from a file or an inline
        /// string.
        /// </summary>
        private static KmlDataExtractor Extract(string kml)
        {
            return new KmlDataExtractor(new StringReader(kml));
        }

        [Fact]
        public void ExtractorFindsTracksWaypointsPolygonsOverlaysAndBounds()
        {
            // Warnings are kept in static state shared across tests; clearing them first makes the
            // Contains check at the end depend only on this extraction.
            Warnings.ResetWarnings();
            KmlDataExtractor extractor = Extract(File.ReadAllText(Temp.Data("sample.kml")));

            PointDataSet track = Assert.Single(extractor.GetTracks());
            Assert.Equal("Route", track.name);
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), track.color);
            Assert.Equal(new[] { 8.0, 8.5, 9.0 }, track.points.Select(p => p.lon));

            PointDataSet huts = Assert.Single(extractor.GetWaypoints());
            Assert.Equal("Huts", huts.name);
            Assert.Equal(new[] { "Hut A", "Hut B" }, huts.points.Select(p => p.name));
            Assert.Equal("pin.png", huts.points[0].icon);
            // A point without an icon gets an empty string, not null.
            Assert.Equal("", huts.points[1].icon);
            // DateTime equality compares ticks only, so the Unspecified kind of the expected value
            // does not matter.
            Assert.Equal(new DateTime(2024, 7, 1, 10, 0, 0), huts.points[0].time);
            Assert.Equal(2100, huts.points[0].elev);

            PointDataSet lake = Assert.Single(extractor.GetPolygons());
            Assert.Equal(4, lake.points.Count);
            // Polygon colours keep their alpha: 0x7f gives a half-transparent blue.
            Assert.Equal(Color.FromArgb(0x7f, 0, 0, 255), lake.color);

            PointDataSet map = Assert.Single(extractor.GetGroundOverlays());
            Assert.Equal(3, map.drawOrder);
            // imageNames and georef are parallel lists, so index 0 holds both the image and its
            // rectangle.
            Assert.Equal("map.jpg", Assert.Single(map.imageNames));
            Assert.Equal(new RectGeo(7.9, 46.6, 9.1, 45.9), map.georef[0]);

            double left, top, right, bottom;
            extractor.GetBounds(out left, out top, out right, out bottom);
            // The overlay box reaches 7.9 and 9.1, yet left and right stay at 8.0 and 9.0, so
            // ground overlays do not widen the bounds.
            Assert.Equal(new[] { 8.0, 46.5, 9.0, 46.0 }, new[] { left, top, right, bottom });
            // The point without coordinates is skipped, not fatal.
            Assert.Contains("Unsupported KML: unknown PlacemarkNode element type", Warnings.GetWarnings());
        }

        [Fact]
        public void DocumentWithoutDataGivesEmptyListsAndSentinelBounds()
        {
            KmlDataExtractor extractor = Extract("<kml xmlns='http://www.opengis.net/kml/2.2'><Document><name>x</name></Document></kml>");
            Assert.Empty(extractor.GetTracks());
            Assert.Empty(extractor.GetWaypoints());
            Assert.Empty(extractor.GetGroundOverlays());
            double left, top, right, bottom;
            extractor.GetBounds(out left, out top, out right, out bottom);
            // With nothing to measure, GetBounds returns its start values: left and bottom at
            // double.MaxValue, top and right at double.MinValue. Callers must treat this inverted
            // rectangle as "no data".
            Assert.Equal(new[] { double.MaxValue, double.MinValue, double.MinValue, double.MaxValue }, new[] { left, top, right, bottom });
        }

        [Fact]
        public void LonePlacemarkIsAWaypointWithoutASet()
        {
            // This Placemark sits directly under kml, outside any Folder or Document. It still
            // gives one waypoint set, whose name stays null.
            KmlDataExtractor extractor = Extract("<kml xmlns='http://www.opengis.net/kml/2.2'><Placemark><name>Alone</name>"
                + "<Style><IconStyle><color>ff0000ff</color><scale>2</scale></IconStyle></Style><Point><coordinates>1,2,3</coordinates></Point></Placemark></kml>");
            PointDataSet set = Assert.Single(extractor.GetWaypoints());
            Assert.Null(set.name);
            Assert.Equal("Alone", Assert.Single(set.points).name);
            Assert.Equal(2.0, set.iconScale);
            // The inline IconStyle colour ff0000ff is in KML's aabbggrr order: alpha ff, blue 00,
            // green 00, red ff. That makes it opaque red. Scale 2 becomes the set's iconScale.
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), set.color);
        }

        [Fact]
        public void GroundOverlayKmzHoldsTheDocumentAndTheImages()
        {
            string folder = Temp.Folder();
            List<string> images = new List<string>();
            foreach (string name in new[] { "a.jpg", "b.jpg" })
            {
                images.Add(Path.Combine(folder, name));
                File.WriteAllBytes(images.Last(), new byte[] { 1, 2, 3 });
            }
            string kmz = Path.Combine(folder, "out.kmz");
            // images[i] is placed on rectangle[i], and 60 is the draw order that is checked after
            // reading back.
            KmlHelper.SaveGroundOverlay("Mosaic", kmz, images,
                new List<RectGeo> { new RectGeo(7, 47, 8, 46), new RectGeo(8, 47, 9, 46) }, 60);

            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(kmz))
            {
                // The archive is flat: the images under their file names beside doc.kml.
                Assert.Equal(new[] { "a.jpg", "b.jpg", "doc.kml" }, zip.EntryFileNames.OrderBy(n => n));
                MemoryStream doc = new MemoryStream();
                zip["doc.kml"].Extract(doc);
                // The entry is decoded as UTF-8, and a leading byte-order mark is trimmed before
                // parsing so the XML reader sees the root element first.
                PointDataSet set = Assert.Single(Extract(Encoding.UTF8.GetString(doc.ToArray()).TrimStart('\uFEFF')).GetGroundOverlays());
                Assert.Equal("Mosaic", set.name);
                Assert.Equal(60, set.drawOrder);
                Assert.Equal(new[] { "a.jpg", "b.jpg" }, set.imageNames);
                Assert.Equal(new RectGeo(8, 47, 9, 46), set.georef[1]);
            }
        }

        [Fact]
        public void EditedDocumentSavesAndLoadsBack()
        {
            // Under a culture whose decimal mark is a comma, numbers are still written and read with a point.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The previous culture is restored in finally so the culture change does not leak into
            // other tests.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                KmlDocument kml = KmlDocument.Create();
                // Each Create takes the owning document first. The root only becomes the
                // document's top feature through Kml.Feature.
                DocumentNode root = DocumentNode.Create(kml, "Root", "root", "top");
                kml.Kml.Feature = root;
                FolderNode first = FolderNode.Create(kml, "First", "f1", "");
                FolderNode second = FolderNode.Create(kml, "Second", "f2", "");
                PlacemarkNode place = PlacemarkNode.Create(kml, "P", "p1", "<b>desc</b>",
                    PointNode.Create(kml, "pt", CoordinatesNode.Create(kml, new[] { new PointGeo(1.5, 2.5, 3) }), AltitudeMode.absolute), null);
                root.AppendChild(second);
                root.InsertChild(0, first);
                root.AppendChild(place);
                // The order so far: appending second gives [second]; inserting first at 0 gives
                // [first, second]; appending place gives [first, second, place]. Moving place
                // before first gives [place, first, second], and moving first after second gives
                // [place, second, first].
                root.ReorderBefore(place, first);
                root.ReorderAfter(first, second);
                Assert.Equal(new FeatureNode[] { place, second, first }, root.Features);
                root.RemoveChild(second);

                place.Name = "Renamed";
                // Setting Name twice must replace the name element, not add a second one; the
                // Single check after Save relies on this.
                place.Name = "Final";
                place.Time = new DateTime(2020, 1, 2, 3, 4, 5);
                // The returned style reference is # plus the colour's hex digits in alpha, blue,
                // green, red order. For A=255, R=0, G=128, B=255 that gives FF FF 80 00, hence
                // #FFFF8000.
                place.StyleUrl = kml.GetStyleUrlFromColor(Color.FromArgb(255, 0, 128, 255), KmlUtils.iconStyle, "dot.png", 1.5);
                Assert.Equal("#FFFF8000", place.StyleUrl);
                // Lookup uses the id given at creation and returns null for an unknown id.
                Assert.Same(place, kml.FindObjectById("p1"));
                Assert.Same(first, kml.FindObjectById("f1"));
                Assert.Null(kml.FindObjectById("nothing"));

                StringWriter text = new StringWriter();
                kml.Save(text);
                Assert.Single(place.XmlElement.GetElementsByTagName("name"));
                Assert.Contains("<scale>1.5</scale>", text.ToString());

                KmlDocument loaded = KmlDocument.Create(new StringReader(text.ToString()));
                DocumentNode loadedRoot = (DocumentNode)loaded.Kml.Feature;
                // The placemark and the remaining folder come back in the order set before saving.
                Assert.Equal(new[] { "Final", "First", null }, loadedRoot.Features.Select(f => f.Name));
                PlacemarkNode loadedPlace = (PlacemarkNode)loaded.FindObjectById("p1");
                Assert.Equal("Final", loadedPlace.Name);
                Assert.Equal("<b>desc</b>", loadedPlace.Description);
                Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), loadedPlace.Time);
                Assert.Equal(AltitudeMode.absolute, ((PointNode)loadedPlace.Geometry).AltitudeMode);

                // The extractor takes icon, scale and colour from the shared style the placemark
                // points to.
                PointDataSet set = Assert.Single(Extract(text.ToString()).GetWaypoints());
                Assert.Equal(1.5, set.iconScale);
                Assert.Equal("dot.png", set.icon);
                Assert.Equal(Color.FromArgb(255, 0, 128, 255), set.color);

                // Points of the same data are one key; a value read as plain text is replaced.
                PointNode same = PointNode.Create(kml, "pt2", CoordinatesNode.Create(kml, new[] { new PointGeo(1.5, 2.5, 3) }), AltitudeMode.absolute);
                // The ids pt and pt2 differ, so equality and hashing of point nodes must ignore
                // the id.
                Assert.Contains(same, new HashSet<BaseGeometryNode> { (PointNode)place.Geometry });
                KmlDocument plain = KmlDocument.Create(new StringReader("<kml xmlns='http://www.opengis.net/kml/2.2'><Placemark id='q'><description>old</description></Placemark></kml>"));
                ((PlacemarkNode)plain.FindObjectById("q")).Description = "new";
                text = new StringWriter();
                // Reloading the saved text shows only the new description.
                plain.Save(text);
                Assert.Equal("new", ((PlacemarkNode)KmlDocument.Create(new StringReader(text.ToString())).FindObjectById("q")).Description);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void OverlaysAreAddedToAnExistingContainer()
        {
            KmlDocument kml = KmlDocument.Create();
            FolderNode folder = FolderNode.Create(kml, "Maps", "maps", "");
            kml.Kml.Feature = folder;
            KmlHelper.AddGroundOverlays(kml, folder, "Scan", new List<string> { "/x/scan.png" }, new List<RectGeo> { new RectGeo(1, 4, 3, 2) }, 7);
            GroundOverlayNode overlay = (GroundOverlayNode)Assert.Single(folder.Features);
            Assert.Equal("Scan", overlay.Name);
            // Only the file name of the image path is kept as the icon reference.
            Assert.Equal("scan.png", overlay.Icon.Image);
            Assert.Equal(new RectGeo(1, 4, 3, 2), overlay.Box.Rect);
            Assert.Equal(7, overlay.DrawOrder);
        }
    }
}
