/*
 * Shows and hides one shared LoadingBarPrivate instance, and resets its Progress to zero before
 * each showing.
 */
using System.Windows.Forms;

namespace ManagedUtils.GUI
{
    public class LoadingBar : Form
    {
        private static LoadingBarPrivate m_loadingBar = new LoadingBarPrivate();

        private void ShowLoadingBar()
        {
            m_loadingBar.Progress = 0;
            m_loadingBar.Show();
        }

        private void HideLoadingBar()
        {
            m_loadingBar.Hide();
        }
    }
}
