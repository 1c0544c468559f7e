using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Agilent.Physics;

namespace windowsTest
{
    /// <summary>
    /// A usercontrol that lets you log information about running tests
    /// and navigate to it.  The log has a dropdown list of regions
    /// and buttons to move between logged errors.
    /// </summary>
    public class frmErrorGridControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.MenuStrip ErrorControlMenuStrip;
        private System.Windows.Forms.RichTextBox ErrorTextBox;
        private System.Windows.Forms.ToolStripComboBox ErrorRegion;
        private System.ComponentModel.Container components;

        /// <summary>
        /// delegate for use in BeginInvoke to allow logging from multiple threads
        /// </summary>
        /// <param name="regionName">region name to add</param>
        private delegate void AddRegionDelegate(string regionName);
        private List<Int32> m_ErrorList;
        private ToolStripMenuItem NextError;
        private ToolStripMenuItem PreviousError;
        private int m_CurrentError = -1;

        public frmErrorGridControl()
        {
            InitializeComponent();
            m_ErrorList = new List<int>();
        }

        /// <summary>
        /// Add a region to the log
        /// </summary>
        /// <param name="Region">the region name</param>
        public void AddRegion(string Region)
        {
            if (InvokeRequired)
            {
                AddRegionDelegate AR = new AddRegionDelegate(AddRegion);
                BeginInvoke(AR, new object[] { Region });
            }
            else
            {
                // The offset is the current text length, so the region starts where the next
                // message will be written. When this call comes from another thread, the length is
                // read when the posted call runs, after any text updates posted before it.
                this.ErrorRegion.Items.Add(new ErrorRegion(Region, ErrorTextBox.TextLength));
            }

        }

        /// <summary>
        /// Update the text box with the messages from the previous test
        /// </summary>
        /// <param name="errors">An array of PhysicsInformation objects, nothing is done if this is null</param>
        public void Update(PhysicsInformation[] errors)
        {
            if (errors == null)
                return;
            foreach (PhysicsInformation e in errors)
            {
                textBoxUpdate(e.ToString(), e.Severity);
            }
        }
        
        /// <summary>
        /// Append the messages from the previous test to the text box
        /// </summary>
        /// <param name="errors">An array of PhysicsInformation objects, nothing is done if this is null</param>
        public void Append(PhysicsInformation[] errors)
        {
            if (errors == null)
                return;
            foreach (PhysicsInformation e in errors)
            {
                textBoxUpdate(e.ToString(), e.Severity);
            }
        }

        /// <summary>
        /// Clear the log of all messages
        /// </summary>
        public void Clear()
        {
            // Regions and error offsets point into the text, so they are cleared along with it.
            this.ErrorRegion.Items.Clear();
            ErrorTextBox.Text = "";
            m_ErrorList.Clear();
            m_CurrentError = -1;
        }

        public override String ToString()
        {
            return ErrorTextBox.Text;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ErrorControlMenuStrip = new System.Windows.Forms.MenuStrip();
            this.ErrorRegion = new System.Windows.Forms.ToolStripComboBox();
            this.ErrorTextBox = new System.Windows.Forms.RichTextBox();
            this.NextError = new System.Windows.Forms.ToolStripMenuItem();
            this.PreviousError = new System.Windows.Forms.ToolStripMenuItem();
            this.ErrorControlMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ErrorControlMenuStrip
            // 
            this.ErrorControlMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ErrorRegion,
            this.NextError,
            this.PreviousError});
            this.ErrorControlMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.ErrorControlMenuStrip.Name = "ErrorControlMenuStrip";
            this.ErrorControlMenuStrip.Size = new System.Drawing.Size(408, 27);
            this.ErrorControlMenuStrip.TabIndex = 1;
            this.ErrorControlMenuStrip.Text = "menuStrip1";
            // 
            // ErrorRegion
            // 
            this.ErrorRegion.Name = "ErrorRegion";
            this.ErrorRegion.Size = new System.Drawing.Size(181, 23);
            this.ErrorRegion.SelectedIndexChanged += new System.EventHandler(this.ErrorRegion_SelectedIndexChanged);
            // 
            // ErrorTextBox
            // 
            this.ErrorTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ErrorTextBox.Location = new System.Drawing.Point(0, 27);
            this.ErrorTextBox.Name = "ErrorTextBox";
            this.ErrorTextBox.Size = new System.Drawing.Size(408, 317);
            this.ErrorTextBox.TabIndex = 2;
            this.ErrorTextBox.Text = "";
            // 
            // NextError
            // 
            this.NextError.Name = "NextError";
            this.NextError.Size = new System.Drawing.Size(71, 23);
            this.NextError.Text = "Next Error";
            this.NextError.Click += new System.EventHandler(this.NextError_Click);
            // 
            // PreviousError
            // 
            this.PreviousError.Name = "PreviousError";
            this.PreviousError.Size = new System.Drawing.Size(70, 23);
            this.PreviousError.Text = "Prev Error";
            this.PreviousError.Click += new System.EventHandler(this.PreviousError_Click);
            // 
            // frmErrorGridControl
            // 
            this.Controls.Add(this.ErrorTextBox);
            this.Controls.Add(this.ErrorControlMenuStrip);
            this.Name = "frmErrorGridControl";
            this.Size = new System.Drawing.Size(408, 344);
            this.ErrorControlMenuStrip.ResumeLayout(false);
            this.ErrorControlMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private delegate void SetTextBoxCallback(string arg, InformationType errorType);
        /// <summary>
        /// write to the textbox associated with its text
        /// </summary>
        /// <param name="arg">the value we want to display</param>
        public void textBoxUpdate(string arg, InformationType errorType)
        {
            // Calls from other threads are posted to the UI thread and return at once, before the
            // text appears. Posted calls run in the order they were posted.
            if (ErrorTextBox.InvokeRequired)
            {
                SetTextBoxCallback s = new SetTextBoxCallback(textBoxUpdate);
                this.BeginInvoke(s, new object[] { arg, errorType });
            }
            else
            {
                // Starts at the box's default color. The selection color is only changed for
                // errors (red) and warnings (pale violet red), so other messages use the default.
                System.Drawing.Color current = ErrorTextBox.ForeColor;
                if (errorType == InformationType.Error)
                {
                    // The offset is taken before the text is appended, so it points at the start
                    // of this error's line. NextError and PreviousError use it to place the caret.
                    this.m_ErrorList.Add(ErrorTextBox.TextLength);
                    current = Color.Red;
                }
                else if (errorType == InformationType.Warning)
                {
                    current = Color.PaleVioletRed;
                }
                if (current != ErrorTextBox.ForeColor)
                {
                    // Putting an empty selection at the end makes the color below apply to the
                    // text AppendText adds next.
                    ErrorTextBox.SelectionStart = ErrorTextBox.TextLength;
                    ErrorTextBox.SelectionLength = 0;

                    ErrorTextBox.SelectionColor = current;
                }
                ErrorTextBox.AppendText(arg + Environment.NewLine);
                // Sets the selection color back to the default after each message, so a later
                // message with no color of its own is not drawn in red.
                ErrorTextBox.SelectionColor = ErrorTextBox.ForeColor;
            }
        }

        private void ErrorRegion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, for example after Clear empties the
            // list.
            if (this.ErrorRegion.SelectedIndex < 0)
                return;
            this.ErrorTextBox.SelectionStart = ((ErrorRegion)this.ErrorRegion.Items[this.ErrorRegion.SelectedIndex]).Offset;
            this.ErrorTextBox.SelectionLength = 0;
            this.ErrorTextBox.ScrollToCaret();
        }

        private void NextError_Click(object sender, EventArgs e)
        {
            // The index is -1 until an error is shown, so the first Next shows the first error.
            if (this.m_CurrentError < this.m_ErrorList.Count - 1)
            {
                this.m_CurrentError++;
                this.ErrorTextBox.SelectionStart = this.m_ErrorList[this.m_CurrentError];
                this.ErrorTextBox.SelectionLength = 0;

                this.ErrorTextBox.ScrollToCaret();
            }
        }

        private void PreviousError_Click(object sender, EventArgs e)
        {
            // Requiring at least 1 keeps the index from going below 0 when it is decremented.
            if (this.m_CurrentError >= 1 && this.m_CurrentError < this.m_ErrorList.Count)
            {
                this.m_CurrentError--;
                this.ErrorTextBox.SelectionStart = this.m_ErrorList[this.m_CurrentError];
                this.ErrorTextBox.SelectionLength = 0;
                this.ErrorTextBox.ScrollToCaret();
            }
        }
    }

    public class ErrorRegion
    {
        private string m_Label;

        public string Label
        {
            get { return m_Label; }
        }
        private int m_Offset;

        public int Offset
        {
            get { return m_Offset; }
        }
        public ErrorRegion(string labelIn, int offsetIn)
        {
            m_Offset = offsetIn;
            m_Label = labelIn;
        }

        /// <summary>
        /// The combo box shows each region by this label.
        /// </summary>
        public override string ToString()
        {
            return m_Label;
        }
    }
}
