using System.Windows.Forms;

namespace ManagedUtils.GUI
{
    /// <summary>
    /// The small borderless window with a progress bar that LoadingBar shows and hides.
    /// </summary>
    public class LoadingBarPrivate : Form
    {
        private ProgressBar m_progressBar = new ProgressBar();

        public LoadingBarPrivate()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            ClientSize = new System.Drawing.Size(300, 24);
            m_progressBar.Dock = DockStyle.Fill;
            Controls.Add(m_progressBar);
        }

        /// <summary>
        /// Percentage, 0 to 100.
        /// </summary>
        public int Progress
        {
            get { return m_progressBar.Value; }
            set { m_progressBar.Value = value; }
        }
    }
}
