// Stand-in for MapServer's C# mapscript, which no registry serves: only the members the program
// calls. A mapObj reads its extent, size and output format from the mapfile; draw() hands the
// mapfile, with the extent and size set on the mapObj, to MapServer's map2img (Debian
// mapserver-bin), and the imageObj saves the picture it made, with its world file if any. The
// mapscript the program was written for read a COLOR given right in a CLASS as that class's
// style; MapServer 8 wants it in a STYLE, so draw() hands on a copy of the mapfile with it there.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace OSGeo.MapServer
{
    public static class mapscript
    {
        /// <summary>
        /// The version line of map2img, e.g. "MapServer version 8.0.0 ...".
        /// </summary>
        public static string MS_VERSION
        {
            get { return mapObj.Run("-v").Split('\n')[0].Trim(); }
        }
    }

    public class rectObj
    {
        public double minx;
        public double miny;
        public double maxx;
        public double maxy;
    }

    public class outputFormatObj
    {
        public string extension;
    }

    public class mapObj : IDisposable
    {
        private readonly string m_mapfile;

        public rectObj extent = new rectObj();
        public int width;
        public int height;
        public outputFormatObj outputformat = new outputFormatObj();

        /// <summary>
        /// Reads EXTENT, SIZE and the EXTENSION of the output format the map's IMAGETYPE names
        /// (else of its first OUTPUTFORMAT).
        /// </summary>
        public mapObj(string mapfile)
        {
            m_mapfile = mapfile;
            string map = File.ReadAllText(mapfile);
            double[] numbers = Numbers(map, "EXTENT", 4);
            extent.minx = numbers[0];
            extent.miny = numbers[1];
            extent.maxx = numbers[2];
            extent.maxy = numbers[3];
            numbers = Numbers(map, "SIZE", 2);
            width = (int)numbers[0];
            height = (int)numbers[1];
            Match type = Regex.Match(map, @"^\s*IMAGETYPE\s+""?(\w+)", RegexOptions.Multiline);
            MatchCollection formats = Regex.Matches(map, @"OUTPUTFORMAT(.*?)\bEND\b", RegexOptions.Singleline);
            foreach (Match format in formats)
            {
                Match name = Regex.Match(format.Groups[1].Value, @"NAME\s+""?(\w+)");
                if (!type.Success || (name.Success && name.Groups[1].Value == type.Groups[1].Value) || format == formats[formats.Count - 1])
                {
                    outputformat.extension = Regex.Match(format.Groups[1].Value, @"EXTENSION\s+""?(\w+)").Groups[1].Value;
                    break;
                }
            }
        }

        private static double[] Numbers(string map, string keyword, int count)
        {
            Match line = Regex.Match(map, @"^\s*" + keyword + @"\s+([-+0-9.eE\s]+?)\s*$", RegexOptions.Multiline);
            string[] parts = line.Groups[1].Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            double[] numbers = new double[count];
            for (int i = 0; i < count; i++)
                numbers[i] = double.Parse(parts[i], CultureInfo.InvariantCulture);
            return numbers;
        }

        internal static string Run(string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo("map2img", arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process map2img = Process.Start(start))
            {
                string output = map2img.StandardOutput.ReadToEnd() + map2img.StandardError.ReadToEnd();
                map2img.WaitForExit();
                if (map2img.ExitCode != 0)
                    throw new ApplicationException("map2img: " + output.Trim());
                return output;
            }
        }

        public imageObj draw()
        {
            string folder = Path.Combine(Path.GetTempPath(), "map2img-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string picture = Path.Combine(folder, "image." + outputformat.extension);
            string mapfile = m_mapfile + ".map2img.map";
            File.WriteAllText(mapfile, Regex.Replace(File.ReadAllText(m_mapfile),
                @"(\bCLASS[ \t]*\r?\n)([ \t]*COLOR[^\n]*\n)", "$1STYLE\n$2END\n"));
            try
            {
                Run(string.Format(CultureInfo.InvariantCulture, "-m \"{0}\" -o \"{1}\" -e {2} {3} {4} {5} -s {6} {7}",
                    mapfile, picture, extent.minx, extent.miny, extent.maxx, extent.maxy, width, height));
            }
            finally
            {
                File.Delete(mapfile);
            }
            return new imageObj(picture);
        }

        public void Dispose()
        {
        }
    }

    public class imageObj : IDisposable
    {
        private readonly string m_picture;

        internal imageObj(string picture)
        {
            m_picture = picture;
        }

        /// <summary>
        /// Moves the picture, and the files map2img wrote beside it (a world file), to file.
        /// </summary>
        public int save(string file, mapObj map)
        {
            string name = Path.GetFileNameWithoutExtension(m_picture);
            foreach (string made in Directory.GetFiles(Path.GetDirectoryName(m_picture)))
            {
                string target = Path.ChangeExtension(file, null) + Path.GetFileName(made).Substring(name.Length);
                File.Delete(target);
                File.Move(made, target);
            }
            return 0;
        }

        public void Dispose()
        {
            if (Directory.Exists(Path.GetDirectoryName(m_picture)))
                Directory.Delete(Path.GetDirectoryName(m_picture), true);
        }
    }
}
