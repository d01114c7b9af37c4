/*
 * A Windows Forms control shows a scaled preview of a scene and lets the user pick an area on it,
 * either by dragging a rectangle, by right-clicking to select the whole scene, or by searching for
 * a place name. Scene extents come from the scene's XML and model file, and a preview image is
 * fitted to the canvas with a distance scale drawn on it. Selections are kept both in canvas
 * pixels and in scene model units, with ModelToPixels and PixelsToModel converting between them.
 * Every selection change calls the RectChangeDelegate supplied to the constructor.
 * MouseROPSelector tracks the drag and draws the rubber-band outline and the optional centre
 * marker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using CLIWrappers;
using ManagedUtils;
using Messages;
using RectChangeDelegate = SceneRectSelector.SceneRectSelector.RectChangeDelegate;

namespace SceneRectSelector {
    /// <summary>
    /// Summary description for SceneRectControl
    /// </summary>
    public class SceneRectCanvas : UserControl {

        /// <summary>
        /// Current drag or programmatic selection; null after InvalidateSelection until a mouse
        /// press, SelectRect or a canvas resize creates a new one.
        /// </summary>
        MouseROPSelector m_selection;
        /// <summary>
        /// Scene extents in model units, set by SetBitmapFromSceneFolder; Top holds the maximum Y,
        /// so model Y grows upward while pixel Y grows downward.
        /// </summary>
        ManagedUtils.Rect m_sceneRect;
        string m_previewBitmap;
        /// <summary>
        /// Canvas-sized copy of m_bitmapFromFile with the scale bar drawn on it; XRatio and YRatio
        /// are measured against its size.
        /// </summary>
        Bitmap m_bitmap;
        Bitmap m_bitmapFromFile;

        /// <summary>
        /// Selection in canvas pixels: null for no selection, InfiniteRect after SelectAll,
        /// otherwise a rectangle taken from the selector.
        /// </summary>
        ManagedUtils.Rect m_rect;
        /// <summary>
        /// Same selection in model units, kept so canvas_Resize can recompute m_rect for the new
        /// bitmap size.
        /// </summary>
        ManagedUtils.Rect m_rectEarth;
        RectChangeDelegate m_RectChangeDelegate;
        /// <summary>
        /// The next four lists run in parallel and share one index per overlay rectangle;
        /// AddRectangle and ClearRectangles keep their lengths equal, which DrawRectangles relies
        /// on.
        /// </summary>
        List<ManagedUtils.Rect> m_rectangles;
        List<bool> m_rectangleFilling;
        List<int> m_rectangleAlpha;
        List<Color> m_rectangleColors;
        /// <summary>
        /// Parallel pair of cross marks and their colours, indexed together by DrawMarks.
        /// </summary>
        List<ManagedUtils.Rect> m_marks;
        List<Color> m_markColors;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonAll;
        private System.Windows.Forms.Panel canvas;
        private System.Windows.Forms.Label textLabel;
        private System.Windows.Forms.Label topMessage;
        private System.Windows.Forms.Label labelLocation;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.NumericUpDown diameterKm;
        private System.Windows.Forms.Label labelKm;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Label help2;
        private System.Windows.Forms.Label help1;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label help4;
        private System.Windows.Forms.Label help3;

        public SceneRectCanvas(RectChangeDelegate d) {
            InitializeComponent();
            m_RectChangeDelegate = d;
            m_bitmap = null;
            m_selection = new MouseROPSelector();
            m_rect = null;
            m_rectEarth = null;
            m_rectangles = new List<ManagedUtils.Rect>(); 
            m_rectangleFilling = new List<bool>();
            m_rectangleAlpha = new List<int>();
            m_rectangleColors = new List<Color>();
            m_marks = new List<ManagedUtils.Rect>();
            m_markColors = new List<Color>();
            // Captions come from the message catalogue by numeric id and replace the designer
            // placeholders.
            buttonAll.Text = Messages.Messages.Instance.Get(825);
            topMessage.Text = Messages.Messages.Instance.Get(891);
            labelLocation.Text = Messages.Messages.Instance.Get(403);
            buttonSearch.Text = Messages.Messages.Instance.Get(419);
            help1.Text = Messages.Messages.Instance.Get(1223);
            help2.Text = Messages.Messages.Instance.Get(1224);
            help3.Text = Messages.Messages.Instance.Get(1225);
            help4.Text = Messages.Messages.Instance.Get(1226);

            Dock = DockStyle.Fill;
        }

        private static bool s_helpShown = false;

        /// <summary>
        /// Returns the selection in model units, converting on every read, so it follows the
        /// current bitmap size; null means nothing is selected.
        /// </summary>
        public ManagedUtils.Rect Rect {
            get {
                if (m_rect == null)
                    return null;

                // The InfiniteRect sentinel from SelectAll passes through unconverted, because it
                // does not describe a pixel area.
                if (m_rect != ManagedUtils.Rect.InfiniteRect()) {
                    return PixelsToModel(m_rect);
                } else {
                    return ManagedUtils.Rect.InfiniteRect();
                }
            }
        }

        public void AddRectangle(ManagedUtils.Rect r, Color c) {
            AddRectangle(r, c, false, 0);
        }
        /// <summary>
        /// Alpha is read only when fill is true; outlined rectangles are drawn with their colour as
        /// given.
        /// </summary>
        public void AddRectangle(ManagedUtils.Rect r, Color c, bool fill, int alpha) {
            m_rectangles.Add(r);
            m_rectangleFilling.Add(fill);
            m_rectangleAlpha.Add(alpha);
            m_rectangleColors.Add(c);
            canvas.Invalidate();
        }

        /// <summary>
        /// Unlike AddRectangle this does not invalidate the canvas, so a new mark appears on the
        /// next repaint.
        /// </summary>
        public void AddMark(ManagedUtils.Rect r, Color c) {
            m_marks.Add(r);
            m_markColors.Add(c);
        }

        public void ClearRectangles() {
            m_rectangles.Clear();
            m_rectangleFilling.Clear();
            m_rectangleAlpha.Clear();
            m_rectangleColors.Clear();
            m_marks.Clear();
            m_markColors.Clear();
            canvas.Invalidate();
        }
        public void HideEditingControls() {
            buttonAll.Hide();
            topMessage.Hide();
        }
        public void HideLocationControls() {
            buttonSearch.Hide();
            textBox1.Hide();
            labelLocation.Hide();
            diameterKm.Hide();
            labelKm.Hide();
        }

        /// <summary>
        /// Disabling the canvas stops mouse selection; the diameter is also zeroed, so a later
        /// search falls back to DoSearch's 10 metre minimum radius.
        /// </summary>
        public void EnableRectSelection(bool status) {
            canvas.Enabled = status;
            if (status == false) {
                diameterKm.Value = 0;
                diameterKm.Hide();
                labelKm.Hide();
            }
        }

        public string TextLabel {
            get {
                return textLabel.Text;
            }
            set {
                textLabel.Visible = true;
                textLabel.Text = value;
            }
        }

        /// <summary>
        /// Expects sceneFolder to contain Data/Scene.xml, whose ModelPath is resolved relative to
        /// sceneFolder.
        /// </summary>
        public void SetBitmapFromSceneFolder(string sceneFolder) {
            string dataFolder = Path.Combine(sceneFolder, "Data");
            string sceneFile = Path.Combine(dataFolder, "Scene.xml");
            Scena scene = XmlUtils.DeserializeFromXml<Scena>(sceneFile);
            string modelFile = Path.Combine(sceneFolder, scene.ModelPath);
            m_previewBitmap = SceneUtils.GetGlobalGridImage(modelFile);
            double minX = 0;
            double maxX = 0;
            double minY = 0;
            double maxY = 0;
            SceneUtils.GetSceneExtension(modelFile,
                ref minX,
                ref maxX,
                ref minY,
                ref maxY);
            // Built with the maximum Y as top and the minimum Y as bottom, matching the model's
            // upward Y axis.
            m_sceneRect = new ManagedUtils.Rect(minX, maxX, maxY, minY);

            // look for the cached preview file
            string previewFile = Path.Combine(Path.GetTempPath(), "snapshot.jpg");
            // A snapshot.jpg in the temp folder takes priority over the grid image. Copying into a
            // new Bitmap lets the file-backed one be disposed at once, since GDI+ keeps a bitmap's
            // source file locked while it is alive.
            if (File.Exists(previewFile)) {
                using (Bitmap bmp = new Bitmap(previewFile)) {
                    m_bitmapFromFile = new Bitmap(bmp);
                }
            } else {
                try {
                    using (Bitmap bmp = new Bitmap(m_previewBitmap)) {
                        m_bitmapFromFile = new Bitmap(bmp);
                    }
                } catch (Exception e) {
                    // Fallback when the preview cannot be loaded: a plain green image with the
                    // scene's aspect. For a scene twice as wide as tall it is 1024 by 256 pixels.
                    m_bitmapFromFile = new Bitmap((int)(512 * (m_sceneRect.Width / m_sceneRect.Height)), (int)(512* (m_sceneRect.Height / m_sceneRect.Width)));
                    using (Graphics gc = Graphics.FromImage(m_bitmapFromFile)) {
                        using (SolidBrush brush = new SolidBrush(Color.FromArgb(0, 128, 0))) {
                            gc.FillRectangle(brush, 0, 0, m_bitmapFromFile.Width, m_bitmapFromFile.Height);
                        }
                    }
                }
            }
            UpdateBitmap();
        }

        /// <summary>
        /// Fits the source image to the canvas keeping the scene's aspect ratio. Example: a scene
        /// 20000 by 10000 units gives ratioScene 2; a 512 by 256 source yields 512 by 256, and on a
        /// canvas 414 wide the result is 414 by 207.
        /// </summary>
        private void UpdateBitmap() {
            if ((m_sceneRect == null) || (m_bitmapFromFile == null))
                return;
            double wScene = m_sceneRect.Right - m_sceneRect.Left;
            double hScene = m_sceneRect.Top - m_sceneRect.Bottom;
            double ratioScene = wScene / hScene;
            double wImage = 1.0;
            double hImage = 1.0;
            if (ratioScene < 1) {
                wImage = m_bitmapFromFile.Height * ratioScene;
                hImage = m_bitmapFromFile.Height;
            } else {
                hImage = m_bitmapFromFile.Width / ratioScene;
                wImage = m_bitmapFromFile.Width;
            }

            double ratioImage = wImage / hImage;
            // A wider-than-tall scene is fitted to the canvas width, any other to its height; a
            // ratio of exactly 1 uses the height.
            double lengthCanvas = ratioScene > 1 ? canvas.Width : canvas.Height;

            if (wImage >= hImage) {
                wImage = lengthCanvas;
                hImage = lengthCanvas / ratioImage;
            } else {
                hImage = lengthCanvas;
                wImage = lengthCanvas * ratioImage;
            }

            m_bitmap = new Bitmap((int)wImage, (int)hImage);
            using (Graphics gc = Graphics.FromImage(m_bitmap)) {
                gc.DrawImage(m_bitmapFromFile, 0, 0, (int)wImage, (int)hImage);
                DrawScale(gc, (int)wImage, (int)hImage);
            }
            // Dropping the selector here means callers that keep a selection must build a new one
            // afterwards, as canvas_Resize does.
            InvalidateSelection();
            using (Graphics gc = canvas.CreateGraphics()) {
                canvas.Invalidate();
                DrawScene(gc);
            }
        }

        /// <summary>
        /// Draws a white bar near the bottom-left corner whose length is rounded to a whole
        /// multiple of 10 km, plus its label.
        /// </summary>
        private void DrawScale(Graphics g, int w, int h) {
            double lenMeters = (m_sceneRect.Right - m_sceneRect.Left);

            int pixelLen = 60; // pixel di lunghezza riservate..
            int pixelHeight = 10; // pixel di altezza del righello

            // Kilometres covered by 60 pixels. Example: a 100000 unit wide scene on a 500 pixel
            // bitmap gives 12 km, rounded up to 20, and the bar becomes 20*500*1000/100000 = 100
            // pixels.
            double lenKms = lenMeters * pixelLen / w / 1000;

            // round up to a multiple of 10
            int len = (int)(lenKms);
            // A value below 1 km truncates to 0, which already passes this test, and then gives a
            // bar of 0 pixels.
            while ((len % 10) != 0)
                len++;
            pixelLen = (int)(len * w * 1000 / (lenMeters));

            Point p1 = new Point(10, h - 10);
            Point p2 = new Point(p1.X + pixelLen, p1.Y);
            Pen myPen = new Pen(Color.White);
            Point p3 = new Point(p1.X, p1.Y - pixelHeight);
            Point p4 = new Point(p2.X, p2.Y - pixelHeight);
            g.DrawLine(myPen, p1, p2);
            g.DrawLine(myPen, p1, p3);
            g.DrawLine(myPen, p2, p4);

            Font f = new Font(System.Drawing.FontFamily.GenericMonospace, 12);
            g.DrawString(len + " Km", f, new SolidBrush(Color.White), new PointF(10, h - 30));
        }


        private void InvalidateSelection() {
            if (m_selection != null) {
                m_selection.Dispose();
                m_selection = null;
            }
        }
        public void SelectNone() {
            InvalidateSelection();
            m_rect = null;
            m_rectEarth = null;
            m_RectChangeDelegate();
            canvas.Invalidate();
        }
        public void SelectAll() {
            InvalidateSelection();
            m_rect = ManagedUtils.Rect.InfiniteRect();
            m_rectEarth = null;
            m_RectChangeDelegate();
            canvas.Invalidate();
        }
        /// <summary>
        /// Selects a square of side 2*radius centred on (x, y) in model units.
        /// </summary>
        public void SelectPoint(double x, double y, double radius) {
            InvalidateSelection();
            ManagedUtils.Rect r = new ManagedUtils.Rect(x - radius, x + radius, y + radius, y - radius);
            SelectRect(r);
        }
        /// <summary>
        /// Needs m_sceneRect and m_bitmap set, because ModelToPixels reads both.
        /// </summary>
        public void SelectRect(ManagedUtils.Rect rect) {
            InvalidateSelection();
            m_rectEarth = rect;
            m_rect = ModelToPixels(rect);
            m_selection = new MouseROPSelector();
            m_selection.BBox = m_rect;
            // Must come after BBox is assigned, since ShowMarkerRule looks at the selector's box.
            m_selection.ShowMarker = ShowMarkerRule();
            m_RectChangeDelegate();
            canvas.Invalidate();
        }
        private void panel1_MouseDown(object sender, MouseEventArgs e) {
            // Clearing the search text means ShowMarkerRule decides the marker only by the box
            // size for a dragged selection.
            textBox1.Text = "";
            if (e.Button == MouseButtons.Right) {
                SelectAll();
                return;
            }
            
            InvalidateSelection();
            
            m_selection = new MouseROPSelector();
            m_selection.Start(e.X, e.Y);
            canvas.Invalidate();
        }

        /// <summary>
        /// Move draws only while the selector's button state is down, so moves without a press
        /// leave the canvas alone.
        /// </summary>
        private void panel1_MouseMove(object sender, MouseEventArgs e) {
            if (m_selection == null)
                return;
            using (Graphics gc = canvas.CreateGraphics()) {
                m_selection.Move(e.X, e.Y, gc);
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e) {
            if (m_selection == null)
                return;
            m_selection.Stop();
            // m_rect now refers to the selector's own box object rather than a copy.
            m_rect = m_selection.BBox;

            if (m_rect == null)
                return;
            m_selection.ShowMarker = ShowMarkerRule();
            // convert model from pixels to UTM
            m_rectEarth = PixelsToModel(m_rect);
            m_RectChangeDelegate();
        }
        /// <summary>
        /// Model units per bitmap pixel along X; both ratios divide by m_bitmap, so it must exist
        /// before any conversion.
        /// </summary>
        private double XRatio {
            get {
                return (m_sceneRect.Right - m_sceneRect.Left) / m_bitmap.Width;
            }
        }
        private double YRatio {
            get {
                return (m_sceneRect.Top - m_sceneRect.Bottom) / m_bitmap.Height;
            }
        }



        /// <summary>
        /// Model to pixel conversion flips Y. Example: scene 0..10000 by 0..5000 on a 500 by 250
        /// bitmap gives 20 units per pixel, so model x 2000 maps to 100 and model top 4000 maps to
        /// 250 - 200 = 50.
        /// </summary>
        private ManagedUtils.Rect ModelToPixels(ManagedUtils.Rect r) {
            ManagedUtils.Rect ret = new ManagedUtils.Rect(0, 0, 0, 0);
            ret.Left = (r.Left - m_sceneRect.Left) / XRatio;
            ret.Right = (r.Right - m_sceneRect.Left) / XRatio;
            ret.Top = m_bitmap.Height - ((r.Top - m_sceneRect.Bottom) / YRatio);
            ret.Bottom = m_bitmap.Height - ((r.Bottom - m_sceneRect.Bottom) / YRatio);
            return ret;
        }
        /// <summary>
        /// Inverse of ModelToPixels: pixel top 50 in the example above gives 5000 - 20*50 = 4000
        /// again.
        /// </summary>
        private ManagedUtils.Rect PixelsToModel(ManagedUtils.Rect r) {
            ManagedUtils.Rect ret = new ManagedUtils.Rect(0, 0, 0, 0);
            ret.Left = m_sceneRect.Left + XRatio * r.Left;
            ret.Top = m_sceneRect.Top - (YRatio * r.Top);
            ret.Right = m_sceneRect.Left + XRatio * r.Right;
            ret.Bottom = m_sceneRect.Top - YRatio * r.Bottom;
            return ret;
        }

        private void DrawScene(Graphics g) {
            if (m_bitmap == null)
                return;
            
            g.DrawRectangle(Pens.White, canvas.ClientRectangle);
            g.DrawImage(m_bitmap, 0, 0);
        }

        /// <summary>
        /// The whole-scene sentinel maps to the full bitmap inset by one pixel on each side, so its
        /// outline stays visible; other rectangles go through ModelToPixels.
        /// </summary>
        public Rectangle ConvertToCanvas(ManagedUtils.Rect r) {
            Rectangle pr = new Rectangle();
            if (r != ManagedUtils.Rect.InfiniteRect()) {
                ManagedUtils.Rect mr = ModelToPixels(r);
                pr.X = (int)mr.Left;
                pr.Y = (int)mr.Top;
                pr.Width = (int)mr.Width;
                pr.Height = (int)mr.Height;
            } else {
                pr.X = 1;
                pr.Y = 1;
                pr.Width = m_bitmap.Width - 2;
                pr.Height = m_bitmap.Height - 2;
            }
            return pr;
        }
        private void DrawRectangles(Graphics g) {
            int i = 0;
            foreach (ManagedUtils.Rect r in m_rectangles) {
                Rectangle pr = ConvertToCanvas(r);
                if (m_rectangleFilling[i]) {
                    Color c = m_rectangleColors[i];
                    Color cf = Color.FromArgb(m_rectangleAlpha[i], c.R, c.G, c.B);

                    g.FillRectangle(new SolidBrush(cf), pr);
                } else {
                    g.DrawRectangle(new Pen(m_rectangleColors[i], 2.0f), pr);
                }
                i++;
            }
        }
        /// <summary>
        /// Each mark is drawn as a cross along both diagonals of its rectangle.
        /// </summary>
        private void DrawMarks(Graphics g) {
            int i = 0;
            foreach (ManagedUtils.Rect r in m_marks) {
                Rectangle pr = ConvertToCanvas(r);
                Pen p = (new Pen(m_markColors[i++], 2.0f));
                g.DrawLine(p, new Point(pr.Left, pr.Top), new Point(pr.Right, pr.Bottom));
                g.DrawLine(p, new Point(pr.Left, pr.Bottom), new Point(pr.Right, pr.Top));
            }
        }
        
        /// <summary>
        /// Draw order sets layering: preview first, then overlay rectangles, then marks, with the
        /// selection outline on top.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e) {
            Graphics g = e.Graphics;
            DrawScene(g);
            DrawRectangles(g);
            DrawMarks(g);
            if (m_selection != null) {
                m_selection.ShowMarker = ShowMarkerRule();
                m_selection.Paint(g);
            }
        }

        private void panel1_Resize(object sender, EventArgs e) {
            using (Graphics gc = canvas.CreateGraphics()) {
                canvas.Invalidate();
                DrawScene(gc);
                if (m_selection != null) {
                    m_selection.ShowMarker = ShowMarkerRule();
                    m_selection.Paint(gc);
                }
            }
        }


        private void buttonAll_Click(object sender, EventArgs e) {
            SelectAll();
        }

        private void buttonSearch_Click(object sender, EventArgs e) {
            DoSearch();
        }

        /// <summary>
        /// The looked-up point is compared directly against the scene bounds; points outside
        /// produce a message and no selection.
        /// </summary>
        private void DoSearch() {
            bool isUTM = false;
            double minX = 0, minY = 0;
            bool ok = MainFrame.GetGoogleMapsCoordsUTM(this.textBox1.Text, ref minX, ref minY, ref isUTM);
            if (ok == false)
                return;
            if ((minX < m_sceneRect.Left) || (minX > m_sceneRect.Right) || (minY < m_sceneRect.Bottom) || (minY > m_sceneRect.Top)) {
                System.Windows.Forms.MessageBox.Show(Messages.Messages.Instance.Get(407));
                return;
            }
            // The diameter in km becomes a radius in metres with a floor of 10. Example: 20 km
            // gives radius 10000 and a 20 km square.
            SelectPoint(minX, minY, Math.Max(10,(double)diameterKm.Value*1000/2));
        }

        private void textBox1_TextChanged(object sender, EventArgs e) {
            buttonSearch.Enabled = !string.IsNullOrEmpty(textBox1.Text.Trim());
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e) {

        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e) {
            if (!buttonSearch.Enabled)
                return;
            if (e.KeyCode == Keys.Return) {
                DoSearch();
            }
        }

        /// <summary>
        /// UpdateBitmap runs first so the new bitmap size is used when the stored model rectangle
        /// is converted back to pixels.
        /// </summary>
        private void canvas_Resize(object sender, EventArgs e) {
            UpdateBitmap();
            if(m_rectEarth != null)
                m_rect = ModelToPixels(m_rectEarth);

            m_selection = new MouseROPSelector();
            m_selection.BBox = m_rect;
            m_selection.ShowMarker = ShowMarkerRule();
            canvas.Invalidate();
        }

        /// <summary>
        /// The marker is shown when the selection came from a search (text present) or when the box
        /// is under 20 pixels in both width and height.
        /// </summary>
        private bool ShowMarkerRule() {
            if (m_selection == null)
                return false;
            if (m_selection.BBox == null)
                return false;
            if (!(string.IsNullOrEmpty(textBox1.Text)))
                return true;
            if ((m_selection.BBox.Width < 20)&&(m_selection.BBox.Height<20)) {
                return true;
            }
            return false;
        }

        private void buttonHelp_Click(object sender, EventArgs e) {
            // The flag is static, so the shown state is shared by every instance of this control,
            // while each click toggles only this instance's help controls.
            s_helpShown = s_helpShown ? false : true;
            if (s_helpShown) {
                pictureBox.Show();
                help1.Show();
                help2.Show();
                help3.Show();
                help4.Show();
            } else {
                pictureBox.Hide();
                help1.Hide();
                help2.Hide();
                help3.Hide();
                help4.Hide();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.buttonAll = new System.Windows.Forms.Button();
            this.canvas = new System.Windows.Forms.Panel();
            this.help4 = new System.Windows.Forms.Label();
            this.help3 = new System.Windows.Forms.Label();
            this.help2 = new System.Windows.Forms.Label();
            this.help1 = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.textLabel = new System.Windows.Forms.Label();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.topMessage = new System.Windows.Forms.Label();
            this.labelLocation = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.diameterKm = new System.Windows.Forms.NumericUpDown();
            this.labelKm = new System.Windows.Forms.Label();
            this.canvas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.diameterKm)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAll
            // 
            this.buttonAll.Location = new System.Drawing.Point(189, 32);
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.Size = new System.Drawing.Size(138, 23);
            this.buttonAll.TabIndex = 1;
            this.buttonAll.Text = "Tutto";
            this.buttonAll.UseVisualStyleBackColor = true;
            this.buttonAll.Click += new System.EventHandler(this.buttonAll_Click);
            // 
            // canvas
            // 
            this.canvas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.canvas.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.canvas.Controls.Add(this.help4);
            this.canvas.Controls.Add(this.help3);
            this.canvas.Controls.Add(this.help2);
            this.canvas.Controls.Add(this.help1);
            this.canvas.Controls.Add(this.buttonHelp);
            this.canvas.Controls.Add(this.textLabel);
            this.canvas.Controls.Add(this.pictureBox);
            this.canvas.Location = new System.Drawing.Point(6, 61);
            this.canvas.MinimumSize = new System.Drawing.Size(300, 100);
            this.canvas.Name = "canvas";
            this.canvas.Size = new System.Drawing.Size(414, 260);
            this.canvas.TabIndex = 0;
            this.canvas.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.canvas.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.canvas.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.canvas.Resize += new System.EventHandler(this.canvas_Resize);
            this.canvas.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            // 
            // help4
            // 
            this.help4.AutoSize = true;
            this.help4.BackColor = System.Drawing.Color.White;
            this.help4.Location = new System.Drawing.Point(29, 108);
            this.help4.Name = "help4";
            this.help4.Size = new System.Drawing.Size(35, 13);
            this.help4.TabIndex = 6;
            this.help4.Text = "label1";
            this.help4.Visible = false;
            // 
            // help3
            // 
            this.help3.AutoSize = true;
            this.help3.BackColor = System.Drawing.Color.White;
            this.help3.Location = new System.Drawing.Point(29, 85);
            this.help3.Name = "help3";
            this.help3.Size = new System.Drawing.Size(35, 13);
            this.help3.TabIndex = 5;
            this.help3.Text = "label1";
            this.help3.Visible = false;
            // 
            // help2
            // 
            this.help2.AutoSize = true;
            this.help2.BackColor = System.Drawing.Color.White;
            this.help2.Location = new System.Drawing.Point(29, 61);
            this.help2.Name = "help2";
            this.help2.Size = new System.Drawing.Size(35, 13);
            this.help2.TabIndex = 4;
            this.help2.Text = "label1";
            this.help2.Visible = false;
            // 
            // help1
            // 
            this.help1.AutoSize = true;
            this.help1.BackColor = System.Drawing.Color.White;
            this.help1.Location = new System.Drawing.Point(28, 38);
            this.help1.Name = "help1";
            this.help1.Size = new System.Drawing.Size(35, 13);
            this.help1.TabIndex = 3;
            this.help1.Text = "label1";
            this.help1.Visible = false;
            // 
            // buttonHelp
            // 
            this.buttonHelp.BackColor = System.Drawing.Color.Yellow;
            this.buttonHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonHelp.Location = new System.Drawing.Point(0, 0);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(28, 28);
            this.buttonHelp.TabIndex = 1;
            this.buttonHelp.Text = "?";
            this.buttonHelp.UseVisualStyleBackColor = false;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // textLabel
            // 
            this.textLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textLabel.AutoSize = true;
            this.textLabel.Location = new System.Drawing.Point(3, 219);
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = new System.Drawing.Size(0, 13);
            this.textLabel.TabIndex = 0;
            this.textLabel.Visible = false;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.White;
            this.pictureBox.Image = Resource.Legenda;
            this.pictureBox.Location = new System.Drawing.Point(3, 34);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(199, 97);
            this.pictureBox.TabIndex = 2;
            this.pictureBox.TabStop = false;
            this.pictureBox.Visible = false;
            // 
            // topMessage
            // 
            this.topMessage.AutoSize = true;
            this.topMessage.Location = new System.Drawing.Point(3, 37);
            this.topMessage.Name = "topMessage";
            this.topMessage.Size = new System.Drawing.Size(65, 13);
            this.topMessage.TabIndex = 1;
            this.topMessage.Text = "topMessage";
            // 
            // labelLocation
            // 
            this.labelLocation.AutoSize = true;
            this.labelLocation.Location = new System.Drawing.Point(3, 9);
            this.labelLocation.Name = "labelLocation";
            this.labelLocation.Size = new System.Drawing.Size(47, 13);
            this.labelLocation.TabIndex = 2;
            this.labelLocation.Text = "Localita`";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(50, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(137, 20);
            this.textBox1.TabIndex = 3;
            this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Enabled = false;
            this.buttonSearch.Location = new System.Drawing.Point(256, 4);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(71, 23);
            this.buttonSearch.TabIndex = 4;
            this.buttonSearch.Text = "buttonSearch";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // diameterKm
            // 
            this.diameterKm.Location = new System.Drawing.Point(189, 7);
            this.diameterKm.Name = "diameterKm";
            this.diameterKm.Size = new System.Drawing.Size(38, 20);
            this.diameterKm.TabIndex = 5;
            this.diameterKm.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // labelKm
            // 
            this.labelKm.AutoSize = true;
            this.labelKm.Location = new System.Drawing.Point(227, 10);
            this.labelKm.Name = "labelKm";
            this.labelKm.Size = new System.Drawing.Size(22, 13);
            this.labelKm.TabIndex = 6;
            this.labelKm.Text = "Km";
            // 
            // SceneRectCanvas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.topMessage);
            this.Controls.Add(this.labelKm);
            this.Controls.Add(this.diameterKm);
            this.Controls.Add(this.buttonAll);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.labelLocation);
            this.Controls.Add(this.canvas);
            this.DoubleBuffered = true;
            this.Name = "SceneRectCanvas";
            this.Size = new System.Drawing.Size(423, 324);
            this.canvas.ResumeLayout(false);
            this.canvas.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.diameterKm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
    /// <summary>
    /// Tracks one mouse drag as a pixel rectangle and draws it with a dotted outline. Start records
    /// the anchor, Move updates the box and redraws the outline, Stop ends tracking, and Paint
    /// redraws the stored box with an optional centre marker.
    /// </summary>
    public class MouseROPSelector : IDisposable {

        private bool mouseDown;
        private bool mouseMoving;
        /// <summary>
        /// Anchor corner where the button was pressed.
        /// </summary>
        int XDown;
        int YDown;
        /// <summary>
        /// Opposite corner last drawn by Move, so that outline can be drawn over again on the next
        /// step.
        /// </summary>
        int oldX;
        int oldY;
        private bool showMarker;
        private ManagedUtils.Rect curRect = new ManagedUtils.Rect();

        public MouseROPSelector() {
        }

        public bool ShowMarker {
            get {
                return showMarker;
            }
            set {
                showMarker = value;
            }
        }

        public void Start(int x, int y) {
            mouseDown = true;
            oldX = x;
            oldY = y;
            XDown = x;
            YDown = y;
            mouseMoving = false;

            // The box starts as a zero-size rectangle at the press point; a click without movement
            // keeps it that way.
            curRect.Top = y;
            curRect.Left = x;
            curRect.Bottom = y;
            curRect.Right = x;
        }

        public void Move(int x, int y, Graphics gc) {
            if (mouseDown) {
                // rubber-band it over its old position if it had an old position
                if (mouseMoving) {
                    RubberRectangle(XDown, YDown, oldX, oldY, gc);
                }

                // draw the new line
                RubberRectangle(XDown, YDown, x, y, gc);

                // change state
                mouseMoving = true;

                // update the position
                oldX = x;
                oldY = y;

                // update curRect
                curRect.Top = Math.Min(YDown, y);
                curRect.Bottom = Math.Max(YDown, y);
                curRect.Left = Math.Min(XDown, x);
                curRect.Right = Math.Max(XDown, x);
            }
        }

        public ManagedUtils.Rect BBox {
            get {
                return curRect;
            }
            set {
                curRect = value;
            }
        }

        /// <summary>
        /// Clears the flags so later moves are ignored; the box keeps its last value.
        /// </summary>
        public void Stop() {
            mouseDown = false;
            mouseMoving = false;

        }

        public void Dispose() {
        }

        public void Paint(Graphics gc) {
            if (curRect == null)
                return;

            RubberRectangle((int)curRect.Left, (int)curRect.Top, (int)curRect.Right, (int)curRect.Bottom, gc);

            if (!showMarker)
                return;
            // Centres the icon horizontally and puts its bottom edge at the box's vertical centre.
            // Example: box 100..140 by 50..90 with a 32 by 32 icon gives markerX 104 and markerY
            // 38.
            int markerX = (int)(curRect.Left + (curRect.Width/2.0)) - Resource.markerwhite.Width/2;
            int markerY = (int)(curRect.Bottom - (curRect.Height/ 2.0)) - Resource.markerwhite.Height;
            gc.DrawIcon(Resource.markerwhite, new Rectangle(markerX, markerY, Resource.markerwhite.Width, Resource.markerwhite.Height));
        }
        /// <summary>
        /// Draws through DrawXORRectangle with a dotted pen. Move calls it on the previous corner
        /// pair before the new one, so the earlier outline is drawn over again at each step.
        /// </summary>
        private void RubberRectangle(int X1, int Y1, int X2, int Y2, Graphics gc) {
            RubberbandRects.RubberbandRectangle r = new RubberbandRects.RubberbandRectangle();
            r.PenStyle = RubberbandRects.PenStyles.PS_DOT;
            r.DrawXORRectangle(gc, X1, Y1, X2, Y2);
        }
    }
}
