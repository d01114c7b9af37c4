/*
 * Drives the EldaLia command-line program end to end: Run starts it under mono and returns its
 * exit code and combined output, Folder prepares a fresh folder holding a shapefile built by
 * ogr2ogr and a mapfile, and Georeference pulls the size, origin and pixel size numbers out of
 * gdalinfo. Each test calls Folder first, runs one function name such as FUNC$TESTMAP, then checks
 * the files left behind and their georeference against GDAL and MapServer tools.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class EldaLiaTests
    {
        private static int Run(out string output, params string[] args)
        {
            // The program is looked for beside the test assembly, and every argument is wrapped in
            // double quotes so that paths and values with spaces, such as "255 0 0", arrive as one
            // argument.
            ProcessStartInfo start = new ProcessStartInfo("mono",
                "\"" + Path.Combine(Path.GetDirectoryName(typeof(EldaLiaTests).Assembly.Location), "EldaLia.exe") + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process eldalia = Process.Start(start))
            {
                // Standard output comes first and standard error after it in the returned text, so
                // assertions can look for a message in either.
                output = eldalia.StandardOutput.ReadToEnd() + eldalia.StandardError.ReadToEnd();
                eldalia.WaitForExit();
                return eldalia.ExitCode;
            }
        }

        /// <summary>
        /// A folder with the hand-written lines (as a shapefile made by ogr2ogr) and mapfile.
        /// </summary>
        private static string Folder()
        {
            string folder = Temp.Folder();
            File.Copy(Temp.Data("lines.csv"), Path.Combine(folder, "lines.csv"));
            File.Copy(Temp.Data("wide.map"), Path.Combine(folder, "wide.map"));
            // WaitForExit makes sure the shapefile exists before the caller uses it; the two open
            // options take the geometry from the WKT column and leave that column out of the
            // attributes.
            Process.Start(new ProcessStartInfo("ogr2ogr", "-f \"ESRI Shapefile\" lines.shp lines.csv -oo GEOM_POSSIBLE_NAMES=WKT -oo KEEP_GEOM_COLUMNS=NO")
                { UseShellExecute = false, WorkingDirectory = folder }).WaitForExit();
            return folder;
        }

        /// <summary>
        /// The numbers of gdalinfo's size, origin and pixel size lines for a raster.
        /// </summary>
        private static double[] Georeference(string raster)
        {
            Process gdalinfo = Process.Start(new ProcessStartInfo("gdalinfo", "\"" + raster + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string info = gdalinfo.StandardOutput.ReadToEnd();
            gdalinfo.WaitForExit();
            // Only lines starting with Size is, Origin or Pixel Size are kept, then every signed
            // number on them is parsed with the invariant culture; for a 9000 by 300 raster that
            // gives width, height, origin x and y, pixel width and height, six numbers in that
            // order.
            return Regex.Matches(string.Join("\n", Regex.Matches(info, @"^(Size is|Origin|Pixel Size).*$", RegexOptions.Multiline).Cast<Match>()), @"-?[\d.]+")
                .Cast<Match>().Select(number => double.Parse(number.Value, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// The blocks' merge has the mapfile's size and the georeference of map2img's one-piece render.
        /// </summary>
        [Fact]
        public void MapWiderThanOneBlockIsRenderedInBlocksAndMerged()
        {
            string folder = Folder();
            string output;
            Assert.Equal(0, Run(out output, "FUNC$TESTMAP", Path.Combine(folder, "wide.map")));
            Assert.Contains("MapServer_version = MapServer version", output);
            // Two block rasters are expected, named by their offsets 0 and 8000, plus a world file
            // for the merge.
            Assert.True(File.Exists(Path.Combine(folder, "wide.0_0.tif")));
            Assert.True(File.Exists(Path.Combine(folder, "wide.8000_0.tif")));
            Assert.True(File.Exists(Path.Combine(folder, "wide.wld")));
            // map2img renders the same mapfile in one piece, which gives the reference
            // georeference.
            Process.Start(new ProcessStartInfo("map2img", "-m wide.map -o \"" + Path.Combine(folder, "one.tif") + "\"")
                { UseShellExecute = false, WorkingDirectory = folder }).WaitForExit();
            double[] merged = Georeference(Path.Combine(folder, "wide.tif")), onePiece = Georeference(Path.Combine(folder, "one.tif"));
            // The merge's first two numbers are its width and height in pixels.
            Assert.Equal(new double[] { 9000, 300 }, merged.Take(2));
            Assert.Equal(6, onePiece.Length);
            // Every number of the one-piece render must match the merge to six decimal places.
            for (int i = 0; i < onePiece.Length; i++)
                Assert.Equal(onePiece[i], merged[i], 6);
        }

        [Fact]
        public void EveryMapfileOfAFolderIsRendered()
        {
            string folder = Folder(), output;
            // Only the folder path is passed, and the mapfile inside it must come out as wide.tif.
            Assert.Equal(0, Run(out output, "FUNC$PROCFOLDERMAPS", folder));
            Assert.Equal(new double[] { 9000, 300 }, Georeference(Path.Combine(folder, "wide.tif")).Take(2));
        }

        [Fact]
        public void PlanimetryIsAJpegWithAWorldFile()
        {
            string folder = Folder();
            string output, jpg = Path.Combine(folder, "out.jpg");
            Assert.Equal(0, Run(out output, "FUNC$GRIDPLANIMETRY", jpg, Path.Combine(folder, "lines.shp"), "3", "255 0 0", "255 255 255", "true", "10"));
            using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(jpg))
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, picture.RawFormat.Guid);
            // The fifth line of a world file is the x of the upper-left pixel's centre; it is
            // compared as text with the value the program writes.
            Assert.Equal("-208.7131367292", File.ReadAllLines(Path.Combine(folder, "out.wld"))[4]);
            // The run leaves no mapfile next to the shapefile.
            Assert.False(File.Exists(Path.Combine(folder, "lines.map")));
        }

        [Fact]
        public void WrongArgumentsAndAMissingDriverStopTheRun()
        {
            string folder = Folder(), output;
            // With no arguments the exit code is 1; a known function without its arguments still
            // exits with 0 but reports the shortage; an unknown function name exits with 1.
            Assert.Equal(1, Run(out output));
            Assert.Contains("nessun argomento", output);
            Assert.Equal(0, Run(out output, "FUNC$PROCFOLDERMAPS"));
            Assert.Contains("FUNC$PROCFOLDERMAPS : mancano argomenti.", output);
            Assert.Equal(1, Run(out output, "FUNC$NOTHING"));
            Assert.Contains("argomento nome funzione non valido", output);
            // Given only the shapefile, this function exits with 1, yet lines.img has already been
            // written beside it.
            Assert.Equal(1, Run(out output, "FUNC$RASTBYCOLORATTR", Path.Combine(folder, "lines.shp")));
            Assert.True(File.Exists(Path.Combine(folder, "lines.img")));
        }
    }
}
