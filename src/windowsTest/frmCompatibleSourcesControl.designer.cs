namespace windowsTest
{
    partial class frmCompatibleSourcesControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button GetSourcesButton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListView CompatibleSourcesListView;
        private System.Windows.Forms.ColumnHeader Manufacturer;
        private System.Windows.Forms.ColumnHeader Model;
        private System.Windows.Forms.ColumnHeader InterfaceTypes;
        private System.Windows.Forms.ColumnHeader SerialNumber;
        private System.Windows.Forms.ColumnHeader VisaAddress;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TextBox ErrorsTextBox;
        private System.Windows.Forms.GroupBox GetCompatibleSourcesGroup;
        private System.Windows.Forms.TextBox VisaAddressTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox RequestTypeComboBox;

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
            GetSourcesButton = new System.Windows.Forms.Button();
            tabControl1      = new System.Windows.Forms.TabControl();
            tabPage1         = new System.Windows.Forms.TabPage();
            CompatibleSourcesListView = new System.Windows.Forms.ListView();
            Manufacturer     = new System.Windows.Forms.ColumnHeader();
            Model            = new System.Windows.Forms.ColumnHeader();
            InterfaceTypes   = new System.Windows.Forms.ColumnHeader();
            SerialNumber     = new System.Windows.Forms.ColumnHeader();
            VisaAddress      = new System.Windows.Forms.ColumnHeader();
            tabPage2         = new System.Windows.Forms.TabPage();
            ErrorsTextBox    = new System.Windows.Forms.TextBox();
            GetCompatibleSourcesGroup = new System.Windows.Forms.GroupBox();
            RequestTypeComboBox   = new System.Windows.Forms.ComboBox();
            label1           = new System.Windows.Forms.Label();
            VisaAddressTextBox = new System.Windows.Forms.TextBox();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            GetCompatibleSourcesGroup.SuspendLayout();
            SuspendLayout();
            //
            // GetSourcesButton
            //
            GetSourcesButton.Location = new System.Drawing.Point(16, 16);
            GetSourcesButton.Name     = "GetSourcesButton";
            GetSourcesButton.Size     = new System.Drawing.Size(152, 23);
            GetSourcesButton.TabIndex = 1;
            GetSourcesButton.Text     = "Get Compatible Sources";
            GetSourcesButton.Click   += GetSourcesButton_Click;
            //
            // tabControl1
            //
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Location      = new System.Drawing.Point(8, 48);
            tabControl1.Name          = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size          = new System.Drawing.Size(624, 120);
            tabControl1.TabIndex      = 4;
            //
            // tabPage1
            //
            tabPage1.Controls.Add(CompatibleSourcesListView);
            tabPage1.Location  = new System.Drawing.Point(4, 22);
            tabPage1.Name      = "tabPage1";
            tabPage1.Size      = new System.Drawing.Size(616, 94);
            tabPage1.TabIndex  = 0;
            tabPage1.Text      = "Compatible Sources";
            //
            // CompatibleSourcesListView
            //
            CompatibleSourcesListView.BackColor = System.Drawing.SystemColors.Window;
            CompatibleSourcesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                        Manufacturer,
                        Model,
                        InterfaceTypes,
                        SerialNumber,
                        VisaAddress});
            CompatibleSourcesListView.FullRowSelect = true;
            CompatibleSourcesListView.GridLines     = true;
            CompatibleSourcesListView.HeaderStyle   = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            CompatibleSourcesListView.Location      = new System.Drawing.Point(0, 8);
            CompatibleSourcesListView.MultiSelect   = false;
            CompatibleSourcesListView.Name          = "CompatibleSourcesListView";
            CompatibleSourcesListView.Size          = new System.Drawing.Size(608, 88);
            CompatibleSourcesListView.TabIndex      = 0;
            CompatibleSourcesListView.UseCompatibleStateImageBehavior = false;
            CompatibleSourcesListView.View          = System.Windows.Forms.View.Details;
            CompatibleSourcesListView.SelectedIndexChanged += CompatibleSourcesListView_SelectedIndexChanged;
            // 
            // Manufacturer
            // 
            Manufacturer.Text  = "Manufacturer";
            Manufacturer.Width = 132;
            // 
            // Model
            // 
            Model.Text  = "Model";
            Model.Width = 94;
            // 
            // InterfaceTypes
            // 
            InterfaceTypes.Text  = "Interface Types";
            InterfaceTypes.Width = 111;
            // 
            // SerialNumber
            // 
            SerialNumber.Text  = "SerialNumber";
            SerialNumber.Width = 99;
            // 
            // VisaAddress
            // 
            VisaAddress.Text  = "VISA Address";
            VisaAddress.Width = 166;
            //
            // tabPage2
            //
            tabPage2.Controls.Add(ErrorsTextBox);
            tabPage2.Location = new System.Drawing.Point(4, 22);
            tabPage2.Name     = "tabPage2";
            tabPage2.Size     = new System.Drawing.Size(616, 94);
            tabPage2.TabIndex = 1;
            tabPage2.Text     = "Errors (Result Information)";
            //
            // ErrorsTextBox
            //
            ErrorsTextBox.Location  = new System.Drawing.Point(0, 8);
            ErrorsTextBox.Multiline = true;
            ErrorsTextBox.Name      = "ErrorsTextBox";
            ErrorsTextBox.Size      = new System.Drawing.Size(608, 80);
            ErrorsTextBox.TabIndex  = 0;
            //
            // GetCompatibleSourcesGroup
            //
            GetCompatibleSourcesGroup.Controls.Add(RequestTypeComboBox);
            GetCompatibleSourcesGroup.Controls.Add(label1);
            GetCompatibleSourcesGroup.Controls.Add(VisaAddressTextBox);
            GetCompatibleSourcesGroup.Controls.Add(GetSourcesButton);
            GetCompatibleSourcesGroup.Controls.Add(tabControl1);
            GetCompatibleSourcesGroup.Location = new System.Drawing.Point(0, 0);
            GetCompatibleSourcesGroup.Name     = "GetCompatibleSourcesGroup";
            GetCompatibleSourcesGroup.Size     = new System.Drawing.Size(640, 176);
            GetCompatibleSourcesGroup.TabIndex = 1;
            GetCompatibleSourcesGroup.TabStop  = false;
            GetCompatibleSourcesGroup.Text     = "Get Compatible Sources";
            //
            // RequestTypeComboBox
            //
            RequestTypeComboBox.Items.AddRange(new object[] {
            "Get List",
            "Scan Interfaces",
            "Validate VISA Address",
            "Scan Internal Sources",
            "Scan USB Devices",
            "Scan Gpib Devices",
            "Scan Lan Devices",
            "Release All"});
            RequestTypeComboBox.Location  = new System.Drawing.Point(176, 16);
            RequestTypeComboBox.Name      = "RequestTypeComboBox";
            RequestTypeComboBox.Size      = new System.Drawing.Size(144, 21);
            RequestTypeComboBox.TabIndex  = 7;
            RequestTypeComboBox.SelectedIndexChanged += RequestTypeComboBox_SelectedIndexChanged;
            //
            // label1
            //
            label1.Location  = new System.Drawing.Point(328, 16);
            label1.Name      = "label1";
            label1.Size      = new System.Drawing.Size(48, 24);
            label1.TabIndex  = 6;
            label1.Text      = "VISA Address";
            //
            // VisaAddressTextBox
            //
            VisaAddressTextBox.Enabled    = false;
            VisaAddressTextBox.Location   = new System.Drawing.Point(376, 16);
            VisaAddressTextBox.Name       = "VisaAddressTextBox";
            VisaAddressTextBox.Size       = new System.Drawing.Size(248, 20);
            VisaAddressTextBox.TabIndex   = 5;
            VisaAddressTextBox.TextChanged += VisaAddressTextBox_TextChanged;
            // 
            // frmCompatibleSourcesControl
            //
            Controls.Add(GetCompatibleSourcesGroup);
            Name = "CompatibleSourcesControl";
            Size = new System.Drawing.Size(648, 184);

            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            GetCompatibleSourcesGroup.ResumeLayout(false);
            GetCompatibleSourcesGroup.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
