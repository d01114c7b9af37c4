/*
 * A console front end that runs one job per invocation, chosen by the first argument. The KML and
 * GPX commands only parse or write files and print what the libraries return. Every other command
 * first calls OpenScene, which sets the scene path, the model path setting and the web request
 * hash. The updater, resource manager, mosaic and selector calls that follow depend on that shared
 * state. Each command returns 0 and prints its results, while an unknown or missing command prints
 * the usage text and returns 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Geometry;

namespace Host
{
    /// <summary>
    /// Does the native engine's part for the libraries: one short command per job.
    /// </summary>
    class Program
    {
        /// <summary>
        /// The selector command opens a Windows Forms dialog, which expects the main thread to be a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            // With no arguments the switch sees an empty string and falls to the usage text. Each
            // command reads its positional arguments by index, in the order the usage text shows.
            switch (args.Length == 0 ? "" : args[0])
            {
                case "kml-read":
                    return KmlRead(args[1]);
                case "kml-overlay":
                    return KmlOverlay(args);
                case "gpx":
                    return Gpx(args);
                case "mosaic":
                    return Mosaic(args);
                case "selector":
                    return Selector(args);
                case "layers":
                    return Layers(args);
                case "ars":
                    return Ars(args);
                case "resources":
                    return ResourceSelection(args);
                case "images":
                    // The scene has to be opened before the updater is created, as in the other
                    // scene commands.
                    OpenScene(args[1]);
                    foreach (string image in new LayerUpdater.LayerUpdater().GetAvailableImagePaths())
                        Console.WriteLine(image);
                    return 0;
                default:
                    Console.WriteLine("usage: Host <command> [arguments]");
                    Console.WriteLine("  kml-read file.kml");
                    Console.WriteLine("  kml-overlay out.kmz name image north,south,east,west [image north,south,east,west ...]");
                    Console.WriteLine("  gpx file.gpx [saved.gpx]");
                    Console.WriteLine("  mosaic scenefolder name=rasterpath [name=rasterpath ...]");
                    Console.WriteLine("  selector scenefolder ARS.xml [Downloader|Fragmenter|Viewer|DownloadSessionViewer]");
                    Console.WriteLine("  layers scenefolder info|all-info|update|background|all|download [uid=yyyy-MM-dd ...]");
                    Console.WriteLine("  ars scenefolder");
                    Console.WriteLine("  resources scenefolder [left,right,top,bottom ...|path]");
                    Console.WriteLine("  images scenefolder");
                    return 1;
            }
        }

        /// <summary>
        /// imageNames and georef are read with the same index, so each image name is printed beside
        /// the georeference at its position. The color is printed as eight hex digits of its ARGB
        /// value.
        /// </summary>
        static void Print(string title, List<PointDataSet> sets)
        {
            Console.WriteLine(title + ": " + sets.Count);
            foreach (PointDataSet set in sets)
            {
                Console.WriteLine("  " + set.name + " (" + set.points.Count + " points, color " + set.color.ToArgb().ToString("X8") + ", icon '" + set.icon + "')");
                foreach (PointData point in set.points)
                    Console.WriteLine("    " + point);
                for (int i = 0; i < set.imageNames.Count; i++)
                    Console.WriteLine("    " + set.imageNames[i] + " " + set.georef[i]);
            }
        }

        static int KmlRead(string file)
        {
            // Warnings are kept in a static list, so it is cleared first and this run prints only
            // the warnings from this file.
            Kml.Warnings.ResetWarnings();
            Kml.KmlDataExtractor extractor;
            // The reader is disposed before any Get call, so those calls use only what the
            // constructor already read.
            using (TextReader reader = File.OpenText(file))
                extractor = new Kml.KmlDataExtractor(reader);
            Print("tracks", extractor.GetTracks());
            Print("waypoints", extractor.GetWaypoints());
            Print("polygons", extractor.GetPolygons());
            Print("ground overlays", extractor.GetGroundOverlays());
            double left, top, right, bottom;
            extractor.GetBounds(out left, out top, out right, out bottom);
            Console.WriteLine("bounds: left {0} top {1} right {2} bottom {3}", left, top, right, bottom);
            foreach (string warning in Kml.Warnings.GetWarnings())
                Console.WriteLine("warning: " + warning);
            return 0;
        }

        static void Print(string title, GPX.PointCollection points)
        {
            Console.WriteLine("  " + title + " '" + points.Name + "': " + points.Length + " points");
            foreach (GPX.Point p in points)
                Console.WriteLine("    " + p.x + "," + p.y + "," + p.z + " " + p.Name + " " + (p.Time == default(DateTime) ? "" : p.Time.ToString("s")));
        }

        static int Gpx(string[] args)
        {
            GPX.GPXFile gpx;
            using (Stream input = File.OpenRead(args[1]))
                gpx = new GPX.GPXFile(input);
            Console.WriteLine(gpx.Version + " '" + gpx.Name + "' by '" + gpx.Author + "', " + gpx.Time.ToString("s") + ", " + gpx.Link);
            foreach (GPX.Track track in gpx.Tracks)
            {
                Console.WriteLine("  track '" + track.Name + "': " + track.SegmentCount + " segments");
                for (int segment = 0; segment < track.SegmentCount; segment++)
                {
                    // The track is printed as a point collection, so setting CurrentSegment first
                    // selects which segment's points Print walks through.
                    track.CurrentSegment = segment;
                    Print("segment " + segment, track);
                }
            }
            foreach (GPX.Route route in gpx.Routes)
                Print("route", route);
            Print("waypoints", gpx.Waypoints);
            Console.WriteLine("complaints: " + string.Join(", ", gpx.Complaints));
            // An optional third argument writes the parsed file back out through Save. This lets a
            // load and save round trip be compared with the input.
            if (args.Length > 2)
            {
                using (Stream output = File.Create(args[2]))
                    gpx.Save(output);
                Console.WriteLine("saved " + args[2]);
            }
            return 0;
        }

        /// <summary>
        /// The engine's scene: its folder and, from Data/Scene.xml, its model path.
        /// </summary>
        static void OpenScene(string folder)
        {
            // A relative folder is resolved against the current directory, so the engine and the
            // path combinations below all get the same absolute path.
            folder = Path.GetFullPath(folder);
            CLIWrappers.SceneI.SetScenePath(folder);
            ManagedUtils.Scena scene = ManagedUtils.XmlUtils.DeserializeFromXml<ManagedUtils.Scena>(Path.Combine(folder, "Data", "Scene.xml"));
            // If the ModelPath stored in Scene.xml is absolute, Path.Combine returns it unchanged
            // instead of placing it under the folder.
            ConfigurationCLIWrapper.NativeSettings.SetValue(ConfigurationCLIWrapper.SceneParams.modelPath, Path.Combine(folder, scene.ModelPath));
            WebRequests.WebRequests.Hash = scene.Name;
        }

        /// <summary>
        /// The layers the engine has in the open scene, as uid=date, and what the updater gives back.
        /// </summary>
        static int Layers(string[] args)
        {
            OpenScene(args[1]);
            List<LayerUpdater.ExistingLayersData> existing = new List<LayerUpdater.ExistingLayersData>();
            // Each argument from index 3 is "uid=yyyy-MM-dd". The text before the first '='
            // becomes the UID and the text after it the date, parsed with the invariant culture.
            for (int i = 3; i < args.Length; i++)
                existing.Add(new LayerUpdater.ExistingLayersData { UID = args[i].Split('=')[0], ModificationDate = DateTime.Parse(args[i].Split('=')[1], CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) });
            LayerUpdater.LayerUpdater updater = new LayerUpdater.LayerUpdater();
            List<LayerUpdater.LayerInfo> layers;
            switch (args[2])
            {
                case "info": layers = updater.GetLayerInfo(existing, false); break;
                case "all-info": layers = updater.GetLayerInfo(existing, true); break;
                case "update": layers = updater.InteractiveUpdateLayers(existing, false); break;
                case "background": layers = updater.BackgroundUpdateLayers(existing); break;
                case "all": layers = updater.DownloadAllLayers(); break;
                // Any mode word not listed above, including "download", falls through to
                // DownloadLayers.
                default: layers = updater.DownloadLayers(existing); break;
            }
            foreach (LayerUpdater.LayerInfo layer in layers)
                Console.WriteLine(layer + (layer.Filename == null ? "" : " -> " + layer.Filename + " (" + new FileInfo(layer.Filename).Length + " bytes)"));
            return 0;
        }

        static int Ars(string[] args)
        {
            OpenScene(args[1]);
            foreach (ResourceManager.Resource resource in new LayerUpdater.LayerUpdater().GetARS().QueryResources())
                Console.WriteLine(resource.Type + " " + resource.Description + ": " + resource.Elements.Count + " elements, " + resource.CompressedSizeString);
            return 0;
        }

        /// <summary>
        /// StartResourceSelector for the whole scene, for rectangles, or with a path filter.
        /// </summary>
        static int ResourceSelection(string[] args)
        {
            OpenScene(args[1]);
            LayerUpdater.LayerUpdater updater = new LayerUpdater.LayerUpdater();
            IList<string> urls;
            // The mode depends on what follows the folder. Nothing means the whole scene, and a
            // value containing a comma means one or more rectangles. Anything else is passed on as
            // a path.
            if (args.Length == 2)
                urls = updater.StartResourceSelector();
            else if (args[2].Contains(","))
            {
                List<ManagedUtils.Rect> rects = new List<ManagedUtils.Rect>();
                for (int i = 2; i < args.Length; i++)
                {
                    // Each rectangle is "left,right,top,bottom" parsed with the invariant culture,
                    // so the decimal separator is always a dot. For example, "10.5,11,46,45" gives
                    // Rect(10.5, 11, 46, 45).
                    double[] v = Array.ConvertAll(args[i].Split(','), x => double.Parse(x, CultureInfo.InvariantCulture));
                    rects.Add(new ManagedUtils.Rect(v[0], v[1], v[2], v[3]));
                }
                urls = updater.StartResourceSelector(rects);
            }
            else
                urls = updater.StartResourceSelector(args[2]);
            foreach (string url in urls)
                Console.WriteLine(url);
            // Reloads the saved download session to show how many entries the selection left
            // queued.
            Console.WriteLine("queued: " + ManagedUtils.DownloadSession.LoadDownloadSession().Count);
            return 0;
        }

        static int Mosaic(string[] args)
        {
            OpenScene(args[1]);
            Dictionary<string, string> rasterSources = new Dictionary<string, string>();
            for (int i = 2; i < args.Length; i++)
                rasterSources[args[i].Split('=')[0]] = Path.GetFullPath(args[i].Split('=')[1]);
            MosaicMaker.MosaicMaker.Run(rasterSources);
            return 0;
        }

        static int Selector(string[] args)
        {
            OpenScene(args[1]);
            ResourceManager.ResourceManager catalogue = new ResourceManager.ResourceManager();
            catalogue.Load(args[2]);
            ResourceSelector.ResourceSelectorForm.ResourceSelectionEnvironment environment = ResourceSelector.ResourceSelectorForm.ResourceSelectionEnvironment.Downloader;
            if (args.Length > 3)
                environment = (ResourceSelector.ResourceSelectorForm.ResourceSelectionEnvironment)Enum.Parse(environment.GetType(), args[3]);
            using (ResourceSelector.ResourceSelectorForm form = new ResourceSelector.ResourceSelectorForm(catalogue, environment))
            {
                // Prints the DialogResult before listing the elements that were selected when the
                // dialog closed.
                Console.WriteLine(form.ShowDialog());
                foreach (ResourceManager.ResourceElement element in form.GetSelectedElements())
                    Console.WriteLine("  " + element.ParentResource.Description + " " + element.Rect + " " + (element.HasCompressedUUID ? element.CompressedUUID + ".zip" : ""));
                Console.WriteLine("download size: " + form.DownloadSize + ", disk size: " + form.DiskSize);
            }
            return 0;
        }

        static int KmlOverlay(string[] args)
        {
            List<string> images = new List<string>();
            List<RectGeo> rects = new List<RectGeo>();
            // Arguments from index 3 come in image and bounds pairs. The i + 1 bound drops a final
            // image that has no bounds after it.
            for (int i = 3; i + 1 < args.Length; i += 2)
            {
                double[] nsew = Array.ConvertAll(args[i + 1].Split(','), s => double.Parse(s, CultureInfo.InvariantCulture));
                images.Add(args[i]);
                // The bounds arrive as north,south,east,west and are reordered to west, north,
                // east, south. For example, "45,44,11,10" gives RectGeo(10, 45, 11, 44).
                rects.Add(new RectGeo(nsew[3], nsew[0], nsew[2], nsew[1]));
            }
            // The overlay name is the second argument and the output file the first, which is the
            // reverse of their order on the command line.
            Kml.KmlHelper.SaveGroundOverlay(args[2], args[1], images, rects, 50);
            Console.WriteLine("wrote " + args[1]);
            return 0;
        }
    }
}
