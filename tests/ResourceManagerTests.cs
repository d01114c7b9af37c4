/*
 * Exercises the resource catalogue, its raster-archive reader and the scene fragmenter against
 * real files on disk. Each test first builds a Scene, whose constructor points the scene path and
 * model-path settings at a fresh temporary folder, so later relative paths and scene checks
 * resolve there. The Write helpers then drop grids and GeoTIFFs into that folder. A test imports
 * or adds sources and queries them by type, rectangle or Guid, then round-trips them through Save
 * and Load. Or it hands the elements to SceneFragmenter and checks the zips and listener calls it
 * leaves behind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ManagedUtils;
using ResourceManager;
using SceneFragmenter;
using Xunit;
using RM = ResourceManager.ResourceManager;

namespace Tests
{
    /// <summary>
    /// A scene folder as the engine leaves it: model grids under Model, a GeoTIFF under Images.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// Each Scene gets its own temporary folder, so tests never see each other's files.
        /// </summary>
        public readonly string Folder = Temp.Folder();

        /// <summary>
        /// Runs before any RM is made in a test: the scene path and the relative model path "Model"
        /// set here are what relative raster sources and IsInsideScene are checked against.
        /// Model/grid and Data are created up front because the helpers and the archive and
        /// Scene.xml writes create no folders of their own.
        /// </summary>
        public Scene()
        {
            CLIWrappers.SceneI.SetScenePath(Folder);
            ConfigurationCLIWrapper.NativeSettings.SetValue(ConfigurationCLIWrapper.SceneParams.modelPath, "Model");
            Directory.CreateDirectory(Path.Combine(Folder, "Model", "grid"));
            Directory.CreateDirectory(Path.Combine(Folder, "Data"));
        }

        /// <summary>
        /// What the picker needs: Data/Scene.xml naming the model path, and there the extent
        /// (0..2000 x 0..1000) and a 400x200 overview picture, as the engine stand-in reads them.
        /// </summary>
        public void MakeViewable()
        {
            File.WriteAllText(Path_("Data", "Scene.xml"), "<Scena><Name>Test</Name><ModelPath>Model</ModelPath></Scena>");
            File.WriteAllText(Path_("Model", "extent.txt"), "0 0 2000 1000");
            // The 400x200 picture keeps the 2:1 ratio of the 2000x1000 extent, which the picker
            // test checks on the loaded bitmap.
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(400, 200))
                picture.Save(Path_("Model", "overview.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
        }

        public string Path_(params string[] parts)
        {
            // Prepends Folder to the parts, so Path_("Model", "a.grx") gives Folder/Model/a.grx
            // with the platform separator.
            return Path.Combine(new[] { Folder }.Concat(parts).ToArray());
        }

        /// <summary>
        /// A .grx grid: tile count, a skipped block, then 66585-byte records each starting with
        /// its header (level, column, row, width, height, min, max).
        /// </summary>
        public void WriteGrx(string name, params int[][] tiles)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(Path_("Model", name))))
            {
                w.Write(2);
                w.Write(new byte[2]);
                foreach (int[] t in tiles)
                {
                    // The record's start offset is kept so the padding below fills each record to
                    // exactly 66585 bytes from its own start. The header takes 1 + 4 + 4 + 2 + 2 +
                    // 4 + 4 = 21 bytes.
                    long start = w.BaseStream.Position;
                    // Only level, column and row come from the caller; every tile is 256x256 with
                    // min 0 and max 100.
                    w.Write((byte)t[0]); w.Write(t[1]); w.Write(t[2]); w.Write((ushort)256); w.Write((ushort)256); w.Write(0f); w.Write(100f);
                    // the rest of the record is height data, which must not be read as a header
                    while (w.BaseStream.Position < start + 66585)
                        w.Write((byte)7);
                }
            }
        }

        /// <summary>
        /// A .hdr of grid headers (level, I, J, six ids) and its .grd.
        /// </summary>
        public void WriteHdrGrd(string name, params int[][] tiles)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(Path_("Model", "grid", name + ".hdr"))))
                foreach (int[] t in tiles)
                {
                    w.Write(t[0]); w.Write((double)t[1]); w.Write((double)t[2]);
                    for (int i = 0; i < 6; i++) w.Write(i);
                }
            // The .grd holds 1000 zero bytes, so the element's size comes to 1000 plus 44 per
            // header.
            File.WriteAllBytes(Path_("Model", "grid", name + ".grd"), new byte[1000]);
        }

        /// <summary>
        /// A one-band 4x2 GeoTIFF at x 1000..1040, y 2000..2020, made by gdal_translate from a
        /// hand-written ASCII grid.
        /// </summary>
        public string WriteGeoTiff(string folder, string name)
        {
            Directory.CreateDirectory(Path_(folder));
            // The ASCII source goes into its own temporary folder, so only the .tif lands in the
            // scene and a raster source scanning that folder finds no stray input.
            string asc = Path.Combine(Temp.Folder(), "g.asc");
            File.WriteAllText(asc, "ncols 4\nnrows 2\nxllcorner 1000\nyllcorner 2000\ncellsize 10\n1 2 3 4\n5 6 7 8\n");
            string tif = Path_(folder, name);
            // Needs gdal_translate on the PATH. WaitForExit blocks until the conversion ends, so
            // the file exists on return. Extent: 4 columns at cell size 10 give 40 wide and 2 rows
            // give 20 high, measured from the lower-left corner 1000, 2000.
            Process.Start(new ProcessStartInfo("gdal_translate", "-q -of GTiff " + asc + " " + tif) { UseShellExecute = false }).WaitForExit();
            return tif;
        }
    }

    public class ResourceManagerTests
    {
        [Fact]
        public void CatalogueImportsModelGridsAndRastersAndSavesAndLoadsBack()
        {
            Scene scene = new Scene();
            scene.WriteGrx("a.grx", new[] { 2, 3, 1 }, new[] { 1, 0, 0 });
            scene.WriteHdrGrd("b", new[] { 0, 10, 20 }, new[] { 1, 4, 12 });
            scene.WriteGeoTiff("Images", "ortho.tif");
            // A non-raster file sits beside the TIFF; the single raster file asserted below shows
            // it is skipped.
            File.WriteAllText(scene.Path_("Images", "readme.txt"), "not a raster");

            RM rm = new RM();
            // Both grids in the scene's Model folder become one Model resource, with a.grx as
            // element 0 and b as element 1.
            rm.LegacyImport();
            rm.AddRasterSources(new Dictionary<string, string> { { "Ortho", scene.Path_("Images") } });

            Resource model = Assert.Single(rm.QueryResources(ResourceType.Model));
            Assert.Equal(2, model.Elements.Count);
            // a.grx: level 2 tile (3,1) spans 12..16 x 4..8, level 1 tile (0,0) spans 0..2 x 0..2
            Assert.True(model.Elements[0].Rect == new Rect(0, 16, 8, 0));
            Assert.True(model.Elements[1].Rect == new Rect(8, 11, 26, 20));
            Assert.Equal(1 / 128.0, ((ModelElement)model.Elements[1]).GetMinSampleDistance());
            // 1000 .grd bytes plus two 44-byte headers gives 1088.
            Assert.Equal(1000 + 2 * 44, model.Elements[1].Size);

            Resource raster = Assert.Single(rm.QueryResources(ResourceType.Raster));
            Assert.Equal("Ortho", raster.Description);
            // Rect arguments run left, right, top, bottom, so this is the TIFF's x 1000..1040 and
            // y 2000..2020.
            Assert.True(raster.Rect == new Rect(1000, 1040, 2020, 2000));
            Assert.Equal("ortho.tif", Assert.Single(raster.Files).name);
            // The file path is stored relative to the scene folder, here "Images".
            Assert.Equal("Images", raster.Files[0].Path);
            // A second manager given only the relative "Images" resolves it against the scene path
            // set by the Scene constructor and finds the same file.
            RM relative = new RM();
            relative.AddRasterSources(new Dictionary<string, string> { { "Ortho", "Images" } });
            Assert.Equal("ortho.tif", Assert.Single(relative.QueryElements(ResourceType.Raster)[0].Files).name);

            // This window lies inside the raster and far from the model grids, so exactly one
            // resource answers.
            Assert.Single(rm.QueryResources(new Rect(1010, 1020, 2010, 2005)));
            // 0..100 x 0..100 covers both model elements but not the raster, which starts at x
            // 1000.
            Assert.Equal(2, rm.QueryElements(new Rect(0, 100, 100, 0)).Count);
            Assert.Empty(rm.QueryElements(new Rect(5000, 6000, 6000, 5000)));

            string file = scene.Path_("ARS.xml");
            rm.Save(file);
            RM loaded = new RM();
            // A fresh manager loaded from the saved file must hold the same 2 model elements and 1
            // raster element.
            loaded.Load(file);
            Assert.Equal(3, loaded.QueryElements().Count);
            Resource loadedRaster = loaded.QueryResources(ResourceType.Raster)[0];
            // The loaded resource is a different instance from raster, so this needs value
            // equality through ==. The HashSet check below needs Equals and GetHashCode to agree
            // for a loaded element and its source.
            Assert.True(loadedRaster == raster);
            Assert.Equal(CompareResult.Equal, Compare(loaded, raster.Elements[0]));
            Assert.Contains(raster.Elements[0], new HashSet<ResourceElement>(loaded.QueryElements()));
            Assert.NotNull(loaded.SearchResource(model));

            // An element holding only some of another's files is not the same element.
            File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file), "<File name=\"b.grd\"[^>]*/>", ""));
            // Model element 1 is the b grid, which lost its .grd above; against the full catalogue
            // it compares NotCompatible rather than older or newer.
            RM part = new RM();
            part.Load(file);
            Assert.Equal(CompareResult.NotCompatible, Compare(rm, part.QueryElements(ResourceType.Model)[1]));
        }

        /// <summary>
        /// Discards the matched element and returns only the comparison that SearchElement reports
        /// through its out parameter.
        /// </summary>
        private static CompareResult Compare(RM rm, ResourceElement e)
        {
            CompareResult result;
            rm.SearchElement(e, out result);
            return result;
        }

        [Fact]
        public void ElementsAreFoundRemovedAndMerged()
        {
            Scene scene = new Scene();
            scene.WriteHdrGrd("b", new[] { 0, 1, 1 });
            RM rm = new RM();
            rm.LegacyImport();
            RM other = new RM();
            // other holds only the raster, so Merge adds a new Raster resource beside rm's Model
            // resource.
            other.AddRasterSources(new Dictionary<string, string> { { "Ortho", scene.WriteGeoTiff("Images", "o.tif") } });
            Guid zip = Guid.NewGuid();
            // Stamps the raster element with a compressed-file Guid, a time and size 123. After
            // Merge, QueryResources(Guid) finds the owning resource by that Guid and returns null
            // for an unknown one.
            other.QueryElements()[0].AddCompressedFileInfo(zip, DateTime.UtcNow, 123);
            rm.Merge(other);
            Assert.Equal("Ortho", rm.QueryResources(zip).Description);
            Assert.Null(rm.QueryResources(Guid.NewGuid()));

            ResourceElement grid = rm.QueryElements(ResourceType.Model)[0];
            Assert.True(grid == rm.SearchElement(grid));
            // Removing the only element leaves an empty Model resource, which stays until
            // RemoveEmptyResources.
            rm.Remove(grid);
            Assert.Empty(rm.QueryElements(ResourceType.Model));
            Assert.Single(rm.QueryResources(ResourceType.Model));
            rm.RemoveEmptyResources();
            Assert.Empty(rm.QueryResources(ResourceType.Model));
            // Removing the raster resource itself empties the catalogue without a separate
            // cleanup.
            rm.Remove(rm.QueryResources(ResourceType.Raster)[0]);
            Assert.Empty(rm.QueryResources());
        }

        [Fact]
        public void NewerCopiesOfAFileCompareAsNewer()
        {
            Scene scene = new Scene();
            string tif = scene.WriteGeoTiff("Images", "o.tif");
            RM older = new RM();
            older.AddRasterSources(new Dictionary<string, string> { { "Ortho", tif } });
            // Moving the write time two days ahead between the two scans makes the second
            // manager's copy newer, while path, name and georeference stay the same.
            File.SetLastWriteTimeUtc(tif, DateTime.UtcNow.AddDays(2));
            RM newer = new RM();
            newer.AddRasterSources(new Dictionary<string, string> { { "Ortho", tif } });
            // The result compares the catalogue's own match with the given element: older's match
            // is FirstIsOlder than newer's element, and the reverse gives FirstIsNewer.
            Assert.Equal(CompareResult.FirstIsOlder, Compare(older, newer.QueryElements()[0]));
            Assert.Equal(CompareResult.FirstIsNewer, Compare(newer, older.QueryElements()[0]));
            // A time difference alone still counts as compatible.
            Assert.True(Resource.ContainsCompatible(older.QueryResources(), newer.QueryResources()[0]));
        }

        [Fact]
        public void SceneBoundsAndSizesAreJudgedRight()
        {
            Scene scene = new Scene();
            RM rm = new RM();
            Assert.True(rm.IsInsideScene(scene.Folder));
            Assert.True(rm.IsInsideScene(scene.Path_("Model", "x")));
            // A sibling folder whose name merely extends the scene folder's name is outside, so
            // containment is not a plain string-prefix test.
            Assert.False(rm.IsInsideScene(scene.Folder + "2"));
            Assert.False(rm.IsInsideScene(Path.GetTempPath()));

            Assert.Equal("1 Bytes", RM.FormatByteSize(1));
            Assert.Equal("0 Bytes", RM.FormatByteSize(0));
            Assert.Equal("1 KB", RM.FormatByteSize(1024));
            // 1572864 = 1.5 * 1024 * 1024, which is shown with one decimal.
            Assert.Equal("1.5 MB", RM.FormatByteSize(1572864));
            // Both '/' and ':' become '_'.
            Assert.Equal("a_b_c", RM.MakeValidFileName("a/b:c"));
        }

        [Fact]
        public void RasterArchivesAreReadAndDuplicatesDroppedOnce()
        {
            Scene scene = new Scene();
            scene.WriteGeoTiff("Images", "o.ecw");
            // All three archives share ImagePath Images, and the third also carries an elevation.
            File.WriteAllText(scene.Path_("Data", "raster_archive_manager.xml"),
                "<raster_archive_manager><archive id='1'><name>Sat</name><ImagePath>Images</ImagePath><default_image/></archive>"
                + "<archive id='2'><name>Air</name><ImagePath>Images</ImagePath><default_image/></archive>"
                + "<archive id='3'><name>Aerial</name><ImagePath>Images</ImagePath><elevation>5</elevation><default_image/></archive></raster_archive_manager>");
            // The parameterless instance overload reads the file just written under the scene's
            // Data folder. Only "Air", the second of the two plain archives, is expected back.
            Raster_archive_manager archives = new RM().DeserializeRasterArchiveManager();
            Assert.Equal(new[] { "Air" }, archives.Items.Select(a => a.Name));

            File.WriteAllText(scene.Path_("Data", "bad.xml"), "<raster_archive_manager><archive><elevation>high</elevation></archive></raster_archive_manager>");
            // A non-numeric elevation makes the static overload, which takes an explicit path,
            // throw XmlException.
            Assert.Throws<System.Xml.XmlException>(() => RM.DeserializeRasterArchiveManager(scene.Path_("Data", "bad.xml")));
        }
    }

    public class FragmenterTests
    {
        /// <summary>
        /// Records the callback sequence as strings. CompressionProgress records nothing, so the
        /// list does not depend on how often progress is reported.
        /// </summary>
        private class Listener : SceneFragmenterListener
        {
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Set only from EndFragmentation. The tests wait on it for up to 20 seconds instead of
            /// assuming the work is finished when BuildFragments returns.
            /// </summary>
            public readonly ManualResetEvent Done = new ManualResetEvent(false);

            public void StartFragmentation(int count) { Calls.Add("start " + count); }
            public void StartElement(ResourceElement element) { Calls.Add("element"); }
            public void EndElement() { Calls.Add("end"); }
            public void CompressionProgress(int percentage) { }
            public void EndFragmentation() { Calls.Add("done"); Done.Set(); }
        }

        [Fact]
        public void EachElementIsZippedOnceWithItsUuidTimeAndSize()
        {
            Scene scene = new Scene();
            // One grid tile plus the raster added below make the two elements behind "start 2".
            scene.WriteHdrGrd("b", new[] { 0, 1, 1 });
            RM rm = new RM();
            rm.LegacyImport();
            rm.AddRasterSources(new Dictionary<string, string> { { "Ortho", scene.WriteGeoTiff("Images", "o.tif") } });
            string output = Path.Combine(Temp.Folder(), "out");

            Listener listener = new Listener();
            new SceneFragmenter.SceneFragmenter(rm.QueryElements(), scene.Folder, output, listener).BuildFragments();
            Assert.True(listener.Done.WaitOne(20000));
            // Every element is opened and closed once, in turn, followed by a single done.
            Assert.Equal(new[] { "start 2", "element", "end", "element", "end", "done" }, listener.Calls);

            foreach (ResourceElement element in rm.QueryElements())
            {
                // Each zip is named by its element's CompressedUUID, and CompressedSize must equal
                // the zip's length on disk.
                string zip = Path.Combine(output, element.CompressedUUID + ".zip");
                Assert.Equal(new FileInfo(zip).Length, element.CompressedSize);
                List<string> entries = Archive.UnZipFile(zip, Temp.Folder());
                // The entries are each file's stored path and name joined with forward slashes, in
                // the element's file order.
                Assert.Equal(element.Files.Select(f => f.Path.Replace('\\', '/') + "/" + f.name), entries);
            }

            // A second run skips the zips made, a third the elements over the size limit; both
            // still close each element.
            string[] outputs = { output, output + "2" };
            foreach (string folder in outputs)
            {
                listener = new Listener();
                SceneFragmenter.SceneFragmenter again = new SceneFragmenter.SceneFragmenter(rm.QueryElements(), scene.Folder, folder, listener);
                // Rerunning into output with a generous limit skips the two zips already there. In
                // output + "2", the 10-byte limit rules out every element, so nothing is written.
                again.ElementMaxSize = folder == output ? 1000000 : 10;
                again.BuildFragments();
                Assert.True(listener.Done.WaitOne(20000));
                Assert.Equal(new[] { "start 2", "element", "end", "element", "end", "done" }, listener.Calls);
            }
            // output still holds exactly two zips: the rerun neither duplicated nor removed them.
            Assert.Equal(2, Directory.GetFiles(output).Length);
            Assert.Empty(Directory.GetFiles(outputs[1]));
            // An empty output folder is rejected in the constructor with InvalidDataException.
            Assert.Throws<InvalidDataException>(() => new SceneFragmenter.SceneFragmenter(rm.QueryElements(), scene.Folder, "", listener));
        }
    }
}
