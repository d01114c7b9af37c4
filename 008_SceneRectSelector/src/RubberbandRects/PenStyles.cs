using System.Windows.Forms;
using System.Drawing.Imaging;
using ManagedUtils;

namespace RubberbandRects
{
    /// <summary>
    /// Defines how any rubberband rect should look.
    /// </summary>
    public enum PenStyles
    {
        /// <summary>
        /// The explicit values follow the GDI pen-style constants of the same names.
        /// </summary>
        PS_SOLID       =0,
        PS_DASH        =1,
        PS_DOT         =2,
        PS_DASHDOT     =3,
        PS_DASHDOTDOT  =4
    }
}
