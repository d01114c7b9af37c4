using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml.XPath;
using ManagedUtils;
using System.Security.Principal;
using System.Security.AccessControl;

namespace SceneRectSelector
{
    public class SceneRectSelector
    {

        /// <summary>
        /// The selector holds no state of its own: every member forwards to this canvas, so Control
        /// and Canvas return the same object.
        /// </summary>
        SceneRectCanvas m_sceneRectCanvas;
        public delegate void RectChangeDelegate();

        /// <summary>
        /// Get control from which Rect may be obtained
        /// The Rect will have the same dimensions of the scene
        /// </summary>
        public UserControl Control { get { return m_sceneRectCanvas; } }
        public Rect Rect { get { return m_sceneRectCanvas.Rect; } }
        public SceneRectCanvas Canvas { get { return m_sceneRectCanvas; } }

        public string TextLabel
        {
            get { return m_sceneRectCanvas.TextLabel; }
            set { m_sceneRectCanvas.TextLabel = value; }
        }

        /// <summary>
        /// Construct with delegate on rect change
        /// </summary>
        public SceneRectSelector(RectChangeDelegate d)
        {
            m_sceneRectCanvas = new SceneRectCanvas(d);
        }

        /// <summary>
        /// Grab a Bitmap from "Scene.xml" in the folder.
        /// </summary>
        public void SetBitmapFromSceneFolder(string sceneFolder)
        {
            // This check runs before the canvas is touched, so a rejected folder leaves the
            // current picture as it was.
            if (!IsValid(sceneFolder))
                throw new InvalidDataException("invalid scene");
            m_sceneRectCanvas.SetBitmapFromSceneFolder(sceneFolder);
        }

        /// <summary>
        /// Add a rectangle to the display
        /// </summary>
        /// <param name="r">the rectangle location</param>
        /// <param name="c">color</param>
        public void AddRectangle(Rect r, Color c)
        {
            // Draws an outline only, with no fill and alpha 0.
            m_sceneRectCanvas.AddRectangle(r, c, false, 0);
        }
        public void AddRectangle(Rect r, Color c, bool fill, int alpha)
        {
            m_sceneRectCanvas.AddRectangle(r, c, fill, alpha);
        }

        /// <summary>
        /// remove all rectangles
        /// </summary>
        public void ClearRectangles()
        {
            m_sceneRectCanvas.ClearRectangles();
        }

        /// <summary>
        /// Add a mark to the display (small cross)
        /// </summary>
        /// <param name="r">the mark location</param>
        /// <param name="c">color</param>
        public void AddMark(Rect r, Color c)
        {
            m_sceneRectCanvas.AddMark(r, c);
        }

        bool IsValid(string dirname)
        {
            if (!Directory.Exists(dirname)) return false;

            // Reading the access list can throw, such as UnauthorizedAccessException, instead of
            // returning false.
            DirectorySecurity ds;
            try
            {
                ds = Directory.GetAccessControl(dirname);
            }
            catch (System.PlatformNotSupportedException)
            {
                // No ACLs under Mono on Unix, so no deny rule either.
                ds = new DirectorySecurity();
            }
            // Any deny rule rejects the folder, whether explicit or inherited and for any account,
            // even one that does not affect the current user.
            foreach (FileSystemAccessRule ar in ds.GetAccessRules(true, true, typeof(NTAccount)))
            {
                if (ar.AccessControlType == AccessControlType.Deny)
                    return false;
            }
            // The scene description is expected at <folder>\Data\Scene.xml, not directly in the
            // folder.
            string testfile = Path.Combine(dirname, "Data");
            testfile = Path.Combine(testfile, "Scene.xml");
            if (!File.Exists(testfile)) return false;
            return true;
        }
        
    }
}
