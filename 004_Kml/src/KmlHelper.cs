using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using Geometry;
using LibKmlCLIWrapper;
using ManagedUtils;

namespace Kml
{
    public class KmlHelper
    {
        /// <summary>
        /// These counters are process-wide and never reset, so ids stay unique across every
        /// document built in one run. They are not synchronised between threads.
        /// </summary>
        static int s_iconID = 1;
        static int s_folderID = 1;
        static int s_groundOverlayID = 1;

        /// <summary>
        /// Helper function to save a mosaic to a Google Earth KML file.
        /// </summary>
        /// <param name="name">The name of the mosaic.</param>
        /// <param name="outputFilename">The kml file that gets written.</param>
        /// <param name="images">The image names.</param>
        /// <param name="georef">The georeference coordinates for each image.</param>
        /// <param name="drawOrder">If two images overlap, the one with the higher draw order is drawn last.</param>
        public static void SaveGroundOverlay(string name, string outputFilename, List<string> images, List<RectGeo> georef, int drawOrder) {
            // create new kml document
            KmlDocument kml = KmlDocument.Create();

            // create folder for the images
            DocumentNode container = DocumentNode.Create(kml, name, name + " " + s_folderID++, name);

            // descripe the folder
            container.HideChildren = true;
            container.Description = name;

            // add folder to kml document
            kml.Kml.Feature = container;

            // add all images to the container
            AddGroundOverlays(kml, container, name, images, georef, drawOrder);

            // serialize document
            MemoryStream memBuffer = new MemoryStream();
            TextWriter sw = new StreamWriter(memBuffer, Encoding.UTF8);
            // The writer is flushed so that all its bytes are in memBuffer before it is read below.
            kml.Save(sw);
            sw.Flush();

            // write kml and images to kmz file
            using (KmzFileWriter writer = new KmzFileWriter(outputFilename)) {
                writer.AddFileData(memBuffer.ToArray(), "doc.kml");
                for (int i = 0; i < images.Count; i++) {
                    // Images are stored next to doc.kml at the archive root. This matches the icon
                    // hrefs, which use only the file name.
                    writer.AddFile(images[i], ".");
                }
            }
        }

        /// <summary>
        /// Helper function to add ground overlay information to an existing <see cref="Kml.ContainerNode"/> objects.
        /// </summary>
        /// <param name="document">The KML document to add the images to.</param>
        /// <param name="name">The name of the ground overlay.</param>
        /// <param name="images">The image names.</param>
        /// <param name="georef">The georeference coordinates for each image.</param>
        /// <param name="drawOrder">If two images overlap, the one with the higher draw order is drawn last.</param>
        public static void AddGroundOverlays(KmlDocument document, ContainerNode container, string name, List<string> images, List<RectGeo> georef, int drawOrder) {
            // insert each image into the container
            for (int i = 0; i < images.Count; i++) {
                // A failure on one image skips only that overlay; the loop continues with the next
                // image. The shared id counters may already have advanced for the skipped image.
                try {
                    // create kml file nodes
                    IconNode icon = IconNode.Create(document, "photo " + s_iconID++, System.IO.Path.GetFileName(images[i]));
                    LatLonBoxNode box = LatLonBoxNode.Create(document, georef[i].top, georef[i].bottom, georef[i].right, georef[i].left);
                    GroundOverlayNode gon = GroundOverlayNode.Create(document, "Ground overlay " + s_groundOverlayID++, icon, box, drawOrder);

                    // name the image
                    gon.Name = name;

                    // draw image to container
                    container.AppendChild(gon);
                }
                catch (Exception) {
                    // catch any wrongly set georeferences / NaN errors
                }
            }
        }
    }
}
