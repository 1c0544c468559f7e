/*
 * Provides a Save/Recall strip with four controls: a combo box naming a settings file, a Browse
 * button that fills that box from a file dialog, and Save and Recall buttons. Save and Recall
 * first raise DoSave or DoRecall, then pass the combo box text to the request given through
 * Request, if one was set. The drop-down lists nothing until InitializeDropDown is called. It
 * loads a history of file names from an XML file named after its title, and each successful recall
 * of a name not yet listed appends it to that history and writes the file back.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.Physics;
using System.IO;
using System.Data;
using System.Xml;

namespace windowsTest
{
	/// <summary>
	/// Summary description for frmSaveRecall.
	/// </summary>
	public class frmSaveRecall : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.Button RecallButton;
		public System.Windows.Forms.Button SaveButton;
		public System.Windows.Forms.Button OpenButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		public System.Windows.Forms.ComboBox fileComboBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DataSet ds = null;
		private string m_FileName = null;
		private string m_Title = null;
		private Agilent.Physics.PhysicsRequest m_Request = null;
		public frmSaveRecall()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			this.openFileDialog1.CheckPathExists = true;
			// The chosen file need not exist, so Browse can pick a new name to save under; Recall
			// checks that the file exists itself.
			this.openFileDialog1.CheckFileExists = false;
			this.openFileDialog1.DefaultExt = ".params";
		}
        public void InitializeDropDown( string title)
        {
            m_Title = title;

            ds = new DataSet();
            
            // The title names the table, and the same title finds the table again for binding and
            // when a row is added on recall.
            DataTable t = new DataTable(title);
            ds.Tables.Add(t);
            t.Columns.Add("Description");
            t.Columns.Add("Code");
            foreach (DataColumn column in t.Columns)
            {
                // Attribute mapping makes ReadXml and WriteXml treat each row as one element whose
                // Description and Code are attributes.
                column.ColumnMapping = MappingType.Attribute;
            }
            // This is a relative path, so the history file sits in the process's current
            // directory; with no such file the list starts empty.
            m_FileName = title + ".xml";
            if (File.Exists(m_FileName))
            {
                FileStream fs = new FileStream(m_FileName, FileMode.Open, FileAccess.Read);
                StreamReader reader = new StreamReader(fs);
                XmlReaderSettings settings = new XmlReaderSettings();
                // A document carrying a DTD is rejected, and no external resource is resolved
                // while reading.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                ds.ReadXml(XmlReader.Create(reader, settings));
                fs.Close();
            }
            // The list shows Description, which holds the file path, while Code holds a running
            // number.
            fileComboBox.DataSource = ds.Tables[title];
            fileComboBox.ValueMember = "Code";
            fileComboBox.DisplayMember = "Description";            

        }
        /// <summary>
        /// This is optional; without a request, Save and Recall only raise their events.
        /// </summary>
        public Agilent.Physics.PhysicsRequest Request
        {
            set
            {
                m_Request = value;
            }
        }
        public string CurrentFileName
        {
            get
            {
                // This returns whatever is in the edit part, typed or picked, which need not be a
                // listed entry.
                return fileComboBox.Text;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.fileComboBox = new System.Windows.Forms.ComboBox();
			this.RecallButton = new System.Windows.Forms.Button();
			this.SaveButton = new System.Windows.Forms.Button();
			this.OpenButton = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.fileComboBox);
			this.groupBox2.Controls.Add(this.RecallButton);
			this.groupBox2.Controls.Add(this.SaveButton);
			this.groupBox2.Controls.Add(this.OpenButton);
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(512, 72);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Save/Recall";
			this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
			// 
			// fileComboBox
			// 
			this.fileComboBox.FormattingEnabled = true;
			this.fileComboBox.Location = new System.Drawing.Point(6, 31);
			this.fileComboBox.Name = "fileComboBox";
			this.fileComboBox.Size = new System.Drawing.Size(218, 21);
			this.fileComboBox.TabIndex = 7;
			// 
			// RecallButton
			// 
			this.RecallButton.Location = new System.Drawing.Point(410, 24);
			this.RecallButton.Name = "RecallButton";
			this.RecallButton.Size = new System.Drawing.Size(96, 32);
			this.RecallButton.TabIndex = 6;
			this.RecallButton.Text = "Recall";
			this.RecallButton.Click += new System.EventHandler(this.RecallButton_Click);
			// 
			// SaveButton
			// 
			this.SaveButton.Location = new System.Drawing.Point(308, 24);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(96, 32);
			this.SaveButton.TabIndex = 5;
			this.SaveButton.Text = "Save";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			// 
			// OpenButton
			// 
			this.OpenButton.Location = new System.Drawing.Point(230, 24);
			this.OpenButton.Name = "OpenButton";
			this.OpenButton.Size = new System.Drawing.Size(72, 32);
			this.OpenButton.TabIndex = 3;
			this.OpenButton.Text = "Browse";
			this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
			// 
			// frmSaveRecall
			// 
			this.Controls.Add(this.groupBox2);
			this.Name = "frmSaveRecall";
			this.Size = new System.Drawing.Size(512, 72);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        public event EventHandler Changed;
        public event EventHandler DoSave;
        public event EventHandler DoRecall;

        void SaveButton_Click(object sender, EventArgs e)
        {
            // DoSave runs before the request writes the file. Saving never adds the name to the
            // history; only Recall does that.
            if (this.DoSave != null)
            {
                this.DoSave(this, new EventArgs());
            }
            if (m_Request != null)
            {
                m_Request.Save(this.fileComboBox.Text);
            }
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = "Setup Files (*.params)|*.params|" +
                "(*.txt)|*.txt|" +
                "All files (*.*)|*.*";
            DialogResult result = openFileDialog1.ShowDialog();
            // Any result other than Cancel copies the chosen path into the box; nothing is saved
            // or recalled until a button is pressed.
            if (result != DialogResult.Cancel)
            {
                this.fileComboBox.Text = openFileDialog1.FileName;
            }
        }

        private void RecallButton_Click(object sender, EventArgs e)
        {
            try {
                string s = this.fileComboBox.Text;
                if (!File.Exists(s))
                {
                    MessageBox.Show("Error recalling File" + Environment.NewLine + this.fileComboBox.Text
                        + "Does not exist");
                    return;
                }
                // DoRecall fires only once the file is known to exist, and before the request
                // reads it.
                if (this.DoRecall != null)
                {
                    this.DoRecall(this, new EventArgs());
                }
                
                if (m_Request != null)
                {
                    m_Request.Recall(s);
                }
                // OK, we have successfully recalled the file, if the file is not
                // already present then add it to the drop down
                if (Changed != null)
                {
                    // Changed is raised with a null sender and null arguments.
                    this.Changed(null, null);
                }
                // FindStringExact ignores case, so a name that differs only in case counts as
                // listed. Without InitializeDropDown, ds and m_Title are null and the history is
                // left alone.
                if ((this.fileComboBox.FindStringExact(s) == -1) && (ds != null && m_Title != null))
                {
                    DataRow r = ds.Tables[m_Title].NewRow();
                    // Code is one more than the item count: with three names listed, the new row
                    // gets Code 4 and, as the last of four rows, index 3 is selected.
                    r["Code"] = this.fileComboBox.Items.Count + 1;
                    r["Description"] = this.fileComboBox.Text;
                    ds.Tables[m_Title].Rows.Add(r);
                    // The whole data set is rewritten to the history file on each addition.
                    ds.WriteXml(m_FileName);
                    this.fileComboBox.SelectedIndex = ds.Tables[m_Title].Rows.Count - 1;
                }
            } catch(Exception exc) {
                // Failures from the event handlers, from Recall or from writing the history all
                // end here as a message box rather than an exception.
                MessageBox.Show("Error recalling File" + Environment.NewLine + exc.Message);
            }
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }
	}
}
