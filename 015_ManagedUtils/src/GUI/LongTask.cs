/*
 * A modal dialog that runs a caller-supplied parameterless delegate on a BackgroundWorker while it
 * shows a description and a progress bar. The caller sets TaskDelegate, calls Run and then
 * ShowDialog. DoWork invokes the stored delegate, so it must be set before Run. The delegate
 * reports progress through ReportProgress and may poll TaskCancelled. When the worker finishes,
 * the form marks the task completed and closes itself. The cancel button instead requests
 * cancellation and closes at once.
 */
namespace ManagedUtils.GUI
{
    using System;
    using System.Windows.Forms;

    using Messages;

    public partial class LongTask : Form
    {
        public delegate void Task();

        private bool m_taskCompleted;
        private Task m_task;

        public LongTask(string title, string description)
        {
            InitializeComponent();

            Text = title;
            textLabel.Text = description;
            buttonCancel.Text = Messages.Instance.Get((int)MESS.CANCEL); 
        }

        public Task TaskDelegate
        {
            get {
                return m_task;
            }

            set {
                m_task = value;
            }
        }

        private bool m_supportsCancellation = true;
        public bool SupportsCancellation
        {
            get
            {
                return m_supportsCancellation;
            }
            set
            {
                m_supportsCancellation = value;
                if (!m_supportsCancellation)
                {
                    buttonCancel.Hide();
                    Height = 100;
                }
                else
                {
                    buttonCancel.Show();
                    Height = 136;
                }                
            }
        }

        public void Run()
        {
            this.m_taskCompleted = false;
            this.backgroundWorker.RunWorkerAsync();    
        }

        public void ReportProgress(int percentage)
        {
            backgroundWorker.ReportProgress(percentage);
        }

        public bool TaskCancelled
        {
            get
            {
                // Becomes true only after the cancel button calls CancelAsync. Nothing stops the
                // delegate, so it must poll this itself and return.
                return backgroundWorker.CancellationPending;
            }
        }

        public bool TaskCompleted
        {
            get
            {
                return m_taskCompleted;
            }
        }

        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            m_task();
        }

        private void backgroundWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Caps reports above 100 so the bar is never set past full. Values below zero are not
            // clamped.
            progressBar.Value = Math.Min(e.ProgressPercentage, 100);
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            m_taskCompleted = true;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            backgroundWorker.CancelAsync();
            // Closing here ends ShowDialog before the worker has finished, so TaskCompleted is
            // still false when the caller checks it.
            Close();
        }
    }
}
