/*
 * Shows a message box owned by a temporary 1x1 top-most form, so that the box appears above other
 * windows, then disposes the form and returns the user's choice. The shorter overloads pass an
 * empty title and an OK button.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ManagedUtils
{
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string message)
        {
            return Show(message, string.Empty, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string message, string title)
        {
            return Show(message, title, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
        {
            Form topmostForm = new Form();

            topmostForm.Size = new Size(1, 1);
            topmostForm.StartPosition = FormStartPosition.Manual;
            Rectangle rect = SystemInformation.VirtualScreen;
            topmostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10); 

            topmostForm.ShowInTaskbar = false;
            topmostForm.ShowIcon = false;
            topmostForm.Show();
            topmostForm.Focus();
            topmostForm.BringToFront();
            topmostForm.TopMost = true;


            // Blocks until the user closes the box, which is modal to the top-most owner.
            DialogResult result = MessageBox.Show(topmostForm, message, title, buttons);

            topmostForm.Dispose();

            return result;
        }
    }
}
