/*
 * Drives the scene rectangle picker, the XOR rubber band, the resource selector form and a full
 * MosaicMaker run through their Windows Forms controls. Private fields and mouse handlers are
 * reached by reflection through Field and Mouse, and buttons are pressed with PerformClick. The
 * picker and selector tests build a viewable Scene, so the 2000x1000 extent and overview picture
 * are there to load. The selector tests load the hand-written catalogue from Catalogue. Dialogs
 * raised during a click are answered by a DialogCloser, which either gives a fixed result and
 * records what it saw, or lets a callback choose each answer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ManagedUtils;
using ResourceManager;
using ResourceSelector;
using SceneRectSelector;
using Xunit;
using Env = ResourceSelector.ResourceSelectorForm.ResourceSelectionEnvironment;

namespace Tests
{
    public class SelectorTests
    {
        /// <summary>
        /// Reads a private instance field by its exact name. GetField returns null for a wrong
        /// name, so a renamed field fails here with a NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Calls a private mouse handler directly, with the canvas as sender, a click count of 1
        /// and no wheel delta, so no real mouse input is needed.
        /// </summary>
        private static void Mouse(SceneRectCanvas canvas, string handler, MouseButtons button, int x, int y)
        {
            typeof(SceneRectCanvas).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(canvas, new object[] { canvas, new MouseEventArgs(button, 1, x, y, 0) });
        }

        [Fact]
        public void PickerTurnsADragIntoSceneCoordinatesAndSelectsAllOrAPlace()
        {
            Scene scene = new Scene();
            scene.MakeViewable();
            int changes = 0;
            SceneRectSelector.SceneRectSelector selector = new SceneRectSelector.SceneRectSelector(() => changes++);
            using (Form form = new Form { ClientSize = new Size(423, 324) })
            {
                form.Controls.Add(selector.Control);
                form.Show();
                selector.SetBitmapFromSceneFolder(scene.Folder);
                Bitmap bitmap = Field<Bitmap>(selector.Canvas, "m_bitmap");
                // The fitted bitmap keeps the 2:1 ratio of the 400x200 overview, to one decimal
                // place.
                Assert.Equal(2.0, (double)bitmap.Width / bitmap.Height, 1);

                // Dragging from the bitmap's top-left corner to its centre on the 0..2000 x
                // 0..1000 extent, with y pointing up, spans x 0..1000 and y 500..1000.
                Mouse(selector.Canvas, "panel1_MouseDown", MouseButtons.Left, 0, 0);
                Mouse(selector.Canvas, "panel1_MouseMove", MouseButtons.Left, bitmap.Width / 4, bitmap.Height / 4);
                Mouse(selector.Canvas, "panel1_MouseMove", MouseButtons.Left, bitmap.Width / 2, bitmap.Height / 2);
                Mouse(selector.Canvas, "panel1_MouseUp", MouseButtons.Left, bitmap.Width / 2, bitmap.Height / 2);
                Rect picked = selector.Rect;
                // Values are rounded to tens because the pixel-to-scene conversion is not exact.
                Assert.Equal(new[] { 0, 1000, 1000, 500.0 }, new[] { picked.Left, picked.Right, picked.Top, picked.Bottom }.Select(v => Math.Round(v / 10) * 10));
                // The change callback fired once for the whole drag, not once per move.
                Assert.Equal(1, changes);

                // A right click selects everything as the infinite rectangle, and the resize below
                // does not replace it.
                Mouse(selector.Canvas, "panel1_MouseDown", MouseButtons.Right, 10, 10);
                Assert.True(selector.Rect == Rect.InfiniteRect());
                form.ClientSize = new Size(500, 400);
                Application.DoEvents();
                Assert.True(selector.Rect == Rect.InfiniteRect());

                Control[] controls = DialogCloser.All(form).ToArray();
                // "1500, 500" is taken as a centre, giving left 1500 - 10000 = -8500, right 11500,
                // top 500 + 10000 = 10500 and bottom -9500.
                controls.First(c => c.Name == "textBox1").Text = "1500, 500";
                ((Button)controls.First(c => c.Name == "buttonSearch")).PerformClick();
                Assert.True(selector.Rect == new Rect(-8500, 11500, 10500, -9500));

                using (DialogCloser closer = new DialogCloser(DialogResult.OK))
                {
                    // A point beyond the extent, written with a space instead of a comma, raises
                    // one dialog, answered OK, and the previous rectangle stays in place.
                    controls.First(c => c.Name == "textBox1").Text = "5000 5000";
                    ((Button)controls.First(c => c.Name == "buttonSearch")).PerformClick();
                    Assert.Single(closer.Seen);
                }
                Assert.True(selector.Rect == new Rect(-8500, 11500, 10500, -9500));
                // SelectNone clears the selection to null, unlike the right click's infinite
                // rectangle.
                selector.Canvas.SelectNone();
                Assert.Null(selector.Rect);
            }
        }

        [Fact]
        public void DragRectangleDrawnTwiceLeavesThePictureAsItWas()
        {
            using (Bitmap bitmap = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(Color.SteelBlue);
                // The solid pen inverts each pixel it crosses. SteelBlue (70, 130, 180) becomes
                // (185, 125, 75) on the left edge at x 5, while the inside at (15, 12) is
                // untouched.
                RubberbandRects.RubberbandRectangle rubberband = new RubberbandRects.RubberbandRectangle { PenStyle = RubberbandRects.PenStyles.PS_SOLID };
                using (Graphics g = Graphics.FromImage(bitmap))
                    rubberband.DrawXORRectangle(g, 30, 20, 5, 5);
                Assert.Equal(Color.FromArgb(255 - 70, 255 - 130, 255 - 180).ToArgb(), bitmap.GetPixel(5, 10).ToArgb());
                Assert.Equal(Color.SteelBlue.ToArgb(), bitmap.GetPixel(15, 12).ToArgb());
                // Drawing the same rectangle again, even from the opposite corner, inverts the
                // edge back to the original colour.
                using (Graphics g = Graphics.FromImage(bitmap))
                    rubberband.DrawXORRectangle(g, 5, 5, 30, 20);
                Assert.Equal(Color.SteelBlue.ToArgb(), bitmap.GetPixel(5, 10).ToArgb());
            }
        }

        /// <summary>
        /// A catalogue as the server gives it: two raster elements, a vector and a model element,
        /// each with its zip fragment.
        /// </summary>
        private static ResourceManager.ResourceManager Catalogue()
        {
            string ars = Path.Combine(Temp.Folder(), "ARS.xml");
            // Builds one element's XML: the georeference, a zip fragment with a fresh UUID and the
            // given compressed size, and one file in Data named kind plus left edge. That file's
            // size is twice the compressed size, so disk sizes come out doubled.
            Func<string, int, int, int, int, int, string> element = (kind, left, right, top, bottom, size) =>
                "<element_" + kind + "><Georef left='" + left + "' right='" + right + "' top='" + top + "' bottom='" + bottom + "'/>"
                + "<Compressedfile UUID='" + Guid.NewGuid() + "' size='" + size + "'/><Files path='Data'><File name='" + kind + left + ".bin' size='" + size * 2 + "'/></Files></element_" + kind + ">";
            // The rasters are 0..500 x 0..500 (1000 bytes) and 1500..2000 x 500..1000 (3000), the
            // vector is 100..400 x 100..400 (500), and the model covers 0..2000 x 0..1000 (7000).
            File.WriteAllText(ars, "<ARS version='1'>"
                + "<raster UUID='" + Guid.NewGuid() + "' description='Ortho'>" + element("raster", 0, 500, 500, 0, 1000) + element("raster", 1500, 2000, 1000, 500, 3000) + "</raster>"
                + "<vector UUID='" + Guid.NewGuid() + "' description='Roads'>" + element("vector", 100, 400, 400, 100, 500) + "</vector>"
                + "<Model UUID='" + Guid.NewGuid() + "' description='Terrain'>" + element("model", 0, 2000, 1000, 0, 7000) + "</Model></ARS>");
            ResourceManager.ResourceManager catalogue = new ResourceManager.ResourceManager();
            catalogue.Load(ars);
            return catalogue;
        }

        private static void CheckAll(ResourceSelectorForm form)
        {
            // Ticks every item of every list view that DialogCloser.All yields for the form.
            foreach (ListView list in DialogCloser.All(form).OfType<ListView>())
                foreach (ListViewItem item in list.Items)
                    item.Checked = true;
        }

        [Fact]
        public void SelectorListsEachTypeInItsTabAndReturnsTheCheckedSelection()
        {
            Scene scene = new Scene();
            scene.MakeViewable();
            using (ResourceSelectorForm form = new ResourceSelectorForm(Catalogue(), Env.Fragmenter))
            {
                Assert.True(form.HasResources);
                Assert.Equal(new[] { "raster", "vector", "models" }, Field<TabControl>(form, "tabControl").TabPages.Cast<TabPage>().Select(p => p.Text));
                CheckAll(form);
                // Ticking items alone selects nothing while no rectangle has been chosen.
                Assert.Empty(form.GetSelectedElements());

                // 0..450 x 0..450 touches the first raster, the vector and the model, but not the
                // raster starting at x 1500.
                form.SelectRectangles(new List<Rect> { new Rect(0, 450, 450, 0), new Rect() });
                Assert.Equal(new[] { "Ortho", "Roads", "Terrain" }, form.GetSelectedElements().Select(e => e.ParentResource.Description));
                // Download sizes sum compressed sizes, 1000 + 500 + 7000 = 8500, while DiskSize
                // sums file sizes, each twice as large.
                Assert.Equal(1000 + 500 + 7000, form.DownloadSize);
                Assert.Equal(1000, form.DownloadSizeRaster);
                Assert.Equal(7000, form.DownloadSizeModel);
                Assert.Equal(2 * (1000 + 500 + 7000), form.DiskSize);
                Assert.Equal(3, form.GetSelectedCompressedFilesUUID().Count);
                Assert.Equal(new[] { "Data/raster0.bin", "Data/vector100.bin", "Data/model0.bin" }, form.GetSelectedFiles().Select(f => f.Replace('\\', '/')));
                Assert.Single(form.GetSelectedResources(), r => r.Type == ResourceType.Raster);

                // A new rectangle replaces the earlier selection. 1600..1700 x 800..900 reaches
                // only the second raster and the model, 3000 + 7000.
                form.SelectRectangle(new Rect(1600, 1700, 900, 800));
                Assert.Equal(3000 + 7000, form.DownloadSize);

                Button ok = Field<Button>(form, "buttonOk");
                Assert.True(ok.Enabled);
                form.SetUserDownloadQuota("anna", "editor", 5000, 9000);
                // The quota takes effect when the rectangle is selected again. The 10000 bytes
                // then exceed it, which disables OK and puts the user's name in the quota label.
                form.SelectRectangle(new Rect(1600, 1700, 900, 800));
                Assert.False(ok.Enabled);
                Assert.Contains("over your download quota", Field<Label>(form, "labelCompressedSize").Text);
                Assert.Contains("'anna'", Field<Label>(form, "labelQuota").Text);

                form.Show();
                // In the fragmenter environment, deleting the session closes the form with Abort
                // without asking.
                Field<Button>(form, "buttonDeleteSession").PerformClick();
                Assert.Equal(DialogResult.Abort, form.DialogResult);
            }
        }

        [Fact]
        public void DeletingTheSessionIsConfirmedOutsideTheFragmenter()
        {
            Scene scene = new Scene();
            scene.MakeViewable();
            DownloadSession.Folder = scene.Folder;
            using (ResourceSelectorForm form = new ResourceSelectorForm(Catalogue(), Env.DownloadSessionViewer))
            {
                form.Show();
                // In the viewer environment a confirmation comes first: No leaves the result short
                // of Abort, and Yes sets Abort.
                using (new DialogCloser(DialogResult.No))
                    Field<Button>(form, "buttonDeleteSession").PerformClick();
                Assert.NotEqual(DialogResult.Abort, form.DialogResult);
                using (new DialogCloser(DialogResult.Yes))
                    Field<Button>(form, "buttonDeleteSession").PerformClick();
                Assert.Equal(DialogResult.Abort, form.DialogResult);
            }
        }

        [Fact]
        public void MosaicMakerFragmentsTheChosenResourcesAndWritesTheCatalogue()
        {
            Scene scene = new Scene();
            scene.MakeViewable();
            scene.WriteHdrGrd("b", new[] { 8, 1, 1 });
            scene.WriteGeoTiff("Images", "ortho.tif");
            // The model path becomes the absolute Model folder, replacing the relative one the
            // Scene constructor set.
            ConfigurationCLIWrapper.NativeSettings.SetValue(ConfigurationCLIWrapper.SceneParams.modelPath, scene.Path_("Model"));
            string output = Temp.Folder();
            List<string> dialogs = new List<string>();
            // The callback answers each form MosaicMaker raises. The selector gets every item
            // ticked and "buttonAll" clicked, and the folder browser's internal form gets the
            // output folder. The Fragmenter gets null instead of an answer while its OK button is
            // disabled.
            using (new DialogCloser(form =>
            {
                if (form is ResourceSelectorForm)
                {
                    CheckAll((ResourceSelectorForm)form);
                    ((Button)DialogCloser.All(form).First(c => c.Name == "buttonAll")).PerformClick();
                }
                else if (form.GetType().Name == "DialogForm")
                    ((FolderBrowserDialog)Field<CommonDialog>(form, "owner")).SelectedPath = output;
                else if (form is MosaicMaker.Fragmenter && !((MosaicMaker.Fragmenter)form).buttonOk.Enabled)
                    return null;
                // Only forms answered OK are recorded, so each should appear once, in order.
                dialogs.Add(form.GetType().Name);
                return DialogResult.OK;
            }))
                MosaicMaker.MosaicMaker.Run(new Dictionary<string, string> { { "Ortho", scene.Path_("Images") } });

            Assert.Equal(new[] { "ResourceSelectorForm", "DialogForm", "Fragmenter" }, dialogs);
            ResourceManager.ResourceManager made = new ResourceManager.ResourceManager();
            made.Load(Path.Combine(output, "ARS.xml"));
            // The catalogue written to output lists the raster element before the model element,
            // and the zips there match the elements' CompressedUUIDs one for one.
            Assert.Equal(new[] { "Raster", "Model" }, made.QueryElements().Select(e => e.Type.ToString()));
            Assert.Equal(made.QueryElements().Select(e => e.CompressedUUID + ".zip").OrderBy(n => n),
                Directory.GetFiles(output, "*.zip").Select(Path.GetFileName).OrderBy(n => n));
        }
    }
}
