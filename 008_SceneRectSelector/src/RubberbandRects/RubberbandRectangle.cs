using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RubberbandRects
{
    /// <summary>
    /// Draws the outline of a drag rectangle by inverting the pixels under it, so drawing the same
    /// rectangle again restores them. Under Mono the Graphics is drawn by libgdiplus over cairo:
    /// the outline is stroked on that cairo context with the difference operator and white, which
    /// inverts the colours it covers.
    /// </summary>
    public class RubberbandRectangle
    {
        private const string Cairo = "libcairo.so.2";
        private const int CAIRO_OPERATOR_DIFFERENCE = 23;

        [DllImport(Cairo)]
        private static extern void cairo_save(IntPtr cr);
        [DllImport(Cairo)]
        private static extern void cairo_restore(IntPtr cr);
        [DllImport(Cairo)]
        private static extern void cairo_set_operator(IntPtr cr, int op);
        [DllImport(Cairo)]
        private static extern void cairo_set_source_rgb(IntPtr cr, double red, double green, double blue);
        [DllImport(Cairo)]
        private static extern void cairo_set_line_width(IntPtr cr, double width);
        [DllImport(Cairo)]
        private static extern void cairo_set_dash(IntPtr cr, double[] dashes, int count, double offset);
        [DllImport(Cairo)]
        private static extern void cairo_rectangle(IntPtr cr, double x, double y, double width, double height);
        [DllImport(Cairo)]
        private static extern void cairo_stroke(IntPtr cr);

        /// <summary>
        /// libgdiplus keeps its cairo context right after the backend field of its graphics.
        /// </summary>
        private static readonly FieldInfo s_nativeGraphics = typeof(Graphics).GetField("nativeObject", BindingFlags.NonPublic | BindingFlags.Instance);

        private PenStyles m_penStyle = PenStyles.PS_SOLID;

        public PenStyles PenStyle
        {
            get { return m_penStyle; }
            set { m_penStyle = value; }
        }

        public void DrawXORRectangle(Graphics graphics, int x1, int y1, int x2, int y2)
        {
            IntPtr cr = Marshal.ReadIntPtr((IntPtr)s_nativeGraphics.GetValue(graphics), IntPtr.Size);
            double[] dashes;
            switch (m_penStyle)
            {
                case PenStyles.PS_DASH: dashes = new double[] { 6, 2 }; break;
                case PenStyles.PS_DOT: dashes = new double[] { 1, 1 }; break;
                case PenStyles.PS_DASHDOT: dashes = new double[] { 6, 2, 1, 2 }; break;
                case PenStyles.PS_DASHDOTDOT: dashes = new double[] { 6, 2, 1, 2, 1, 2 }; break;
                default: dashes = new double[0]; break;
            }
            cairo_save(cr);
            cairo_set_operator(cr, CAIRO_OPERATOR_DIFFERENCE);
            cairo_set_source_rgb(cr, 1, 1, 1);
            cairo_set_line_width(cr, 1);
            cairo_set_dash(cr, dashes, dashes.Length, 0);
            cairo_rectangle(cr, Math.Min(x1, x2) + 0.5, Math.Min(y1, y2) + 0.5, Math.Abs(x2 - x1), Math.Abs(y2 - y1));
            cairo_stroke(cr);
            cairo_restore(cr);
        }
    }
}
