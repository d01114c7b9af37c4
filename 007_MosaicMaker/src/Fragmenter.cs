/*
 * Shows the progress of a scene fragmentation as a modal dialog and, when the run ends, writes the
 * resource manager to ARS.xml in the output directory. The fragmenter reports through the
 * SceneFragmenterListener callbacks: StartFragmentation sets the element count, each element then
 * gets StartElement, CompressionProgress and EndElement, and EndFragmentation closes the run. All
 * callbacks except StartFragmentation move themselves onto the UI thread with Invoke, which blocks
 * the calling thread until the controls are updated. Because m_count and m_done are shared between
 * these callbacks, StartFragmentation must run before the others.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using SceneFragmenter;
using ResourceManager;
using System.IO;

namespace MosaicMaker
{
    /// <summary>
    /// Progress Dialog
    /// </summary>
    public class Fragmenter : Form, SceneFragmenterListener
    {
        #region User-definite delegates
        /// <summary>
        /// Callback for methods with an integer parameter
        /// </summary>
        /// <param name="value">the integer parameter</param>
        public delegate void IntParamsDelegate(int value);

        /// <summary>
        /// Callback for methods with no-parameters
        /// </summary>
        public delegate void NoParamsDelegate();

        /// <summary>
        /// Callback for the StartElement method
        /// </summary>
        /// <param name="element">the element to process</param>
        public delegate void ResourceElementDelegate(ResourceElement element);
        #endregion

        #region Components
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ProgressBar progressBarTop;
        public System.Windows.Forms.ProgressBar progressBarBottom;
        public System.Windows.Forms.Label labelTop;
        public System.Windows.Forms.TextBox textBox;
        public System.Windows.Forms.Button buttonOk;
        public System.Windows.Forms.Button buttonCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The top progress bar and the Cancel button start hidden. OK starts disabled, so the
        /// button cannot close the dialog until EndFragmentation enables it.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBarTop = new System.Windows.Forms.ProgressBar();
            this.progressBarBottom = new System.Windows.Forms.ProgressBar();
            this.labelTop = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // progressBarTop
            // 
            this.progressBarTop.Location = new System.Drawing.Point(15, 113);
            this.progressBarTop.Name = "progressBarTop";
            this.progressBarTop.Size = new System.Drawing.Size(348, 23);
            this.progressBarTop.TabIndex = 0;
            this.progressBarTop.Visible = false;
            // 
            // progressBarBottom
            // 
            this.progressBarBottom.Location = new System.Drawing.Point(15, 141);
            this.progressBarBottom.Name = "progressBarBottom";
            this.progressBarBottom.Size = new System.Drawing.Size(348, 23);
            this.progressBarBottom.TabIndex = 1;
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(12, 9);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(0, 13);
            this.labelTop.TabIndex = 2;
            // 
            // buttonOk
            // 
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(288, 172);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(12, 172);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Visible = false;
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(15, 24);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(348, 83);
            this.textBox.TabIndex = 4;
            // 
            // Fragmenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(376, 197);
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.progressBarBottom);
            this.Controls.Add(this.progressBarTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "Fragmenter";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mosaic Maker";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Total number of elements, as given to StartFragmentation.
        /// </summary>
        private int m_count;
        /// <summary>
        /// One-based index of the element being processed. It is shown by StartElement and advanced
        /// by EndElement.
        /// </summary>
        private int m_done;
        private string m_outputDirectory;
        /// <summary>
        /// The resources that EndFragmentation serializes to ARS.xml.
        /// </summary>
        private ResourceManager.ResourceManager m_rm;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rm">the resources involved in the fragmentation</param>
        /// <param name="outputDirectory">the output directory for the xml file.</param>
        public Fragmenter(ResourceManager.ResourceManager rm, String outputDirectory)
        {
            // The controls must be created before any callback touches them.
            InitializeComponent();
            m_rm = rm;
            m_outputDirectory = outputDirectory;
        }

        /// <summary>
        /// Callback on fragmentation start notification
        /// </summary>
        /// <param name="count">the number of element in the scene</param>
        public void StartFragmentation(int count)
        {
            m_count = count;
            // Starting at 1 makes the first element show as "(1/count)" rather than "(0/count)".
            m_done = 1;
        }

        /// <summary>
        /// Callback on element compression start notification
        /// </summary>
        /// <param name="element">the element being compressed</param>
        public void StartElement(ResourceElement element)
        {
            // When called from another thread, the call re-enters itself on the UI thread with the
            // same element and waits for it to finish.
            if (this.InvokeRequired)
            {
                ResourceElementDelegate adv = this.StartElement;
                this.Invoke(adv, element);
            }
            else
            {
                labelTop.Text = "Compressione: " + element.ParentResource.Description + " (" + m_done + "/" + m_count + ")";
            }
        }

        /// <summary>
        /// Callback on element compression end notification
        /// </summary>
        public void EndElement()
        {
            if (this.InvokeRequired)
            {
                NoParamsDelegate adv = this.EndElement;
                this.Invoke(adv);
            }
            else
            {
                // Completed elements as a percentage, for example m_done 1 of m_count 4 gives 25
                // and the fourth gives 100. Math.Min caps the value in case more EndElement calls
                // arrive than the count.
                progressBarBottom.Value = Math.Min(100, (100 * m_done / m_count));
                string text = "Ok: " + m_done + "/" + m_count + Environment.NewLine;
                textBox.AppendText(text);
                // Incremented after display, so the next StartElement shows the next index.
                m_done++;
            }
        }

        /// <summary>
        /// Callback on element compression percentage progress 
        /// </summary>
        /// <param name="percentage">the completion ratio</param>
        public void CompressionProgress(int percentage)
        {
            if (this.InvokeRequired)
            {
                IntParamsDelegate adv = this.CompressionProgress;
                this.Invoke(adv, percentage);
            }
            else
            {
                // The value goes to the bar as is. With the default 0 to 100 range, a value
                // outside it makes ProgressBar throw ArgumentOutOfRangeException.
                progressBarTop.Value = percentage;
            }
        }

        /// <summary>
        /// Callback on fragmentation end notification
        /// </summary>
        public void EndFragmentation()
        {
            if (this.InvokeRequired)
            {
                NoParamsDelegate adv = this.EndFragmentation;
                this.Invoke(adv);
            }
            else
            {
                buttonOk.Enabled = true;
                buttonCancel.Enabled = false;
                // FileMode.Create overwrites any ARS.xml already in the output directory,
                // including one the user loaded from there.
                string path = Path.Combine(m_outputDirectory, "ARS.xml");
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    m_rm.Save(fs);
                }
            }
        }

        /// <summary>
        /// Callback on button click
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
