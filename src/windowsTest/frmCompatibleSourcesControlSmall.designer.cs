namespace windowsTest
{
    partial class frmCompatibleSourcesControlSmall
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button GetSourcesButton;
        private System.Windows.Forms.GroupBox GetCompatibleSourcesGroup;
        private System.Windows.Forms.ListView CompatibleSourcesListView;
        private System.Windows.Forms.ColumnHeader Manufacturer;
        private System.Windows.Forms.ColumnHeader Model;
        private System.Windows.Forms.ColumnHeader InterfaceTypes;
        private System.Windows.Forms.ColumnHeader SerialNumber;
        private System.Windows.Forms.ColumnHeader VisaAddress;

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
            GetCompatibleSourcesGroup = new System.Windows.Forms.GroupBox();
            CompatibleSourcesListView = new System.Windows.Forms.ListView();
            Manufacturer     = new System.Windows.Forms.ColumnHeader();
            Model            = new System.Windows.Forms.ColumnHeader();
            InterfaceTypes   = new System.Windows.Forms.ColumnHeader();
            SerialNumber     = new System.Windows.Forms.ColumnHeader();
            VisaAddress      = new System.Windows.Forms.ColumnHeader();
            GetCompatibleSourcesGroup.SuspendLayout();
            SuspendLayout();
            //
            // GetSourcesButton
            //
            GetSourcesButton.Location = new System.Drawing.Point(8, 16);
            GetSourcesButton.Name     = "GetSourcesButton";
            GetSourcesButton.Size     = new System.Drawing.Size(96, 32);
            GetSourcesButton.TabIndex = 1;
            GetSourcesButton.Text     = "Scan Connected Sources";
            GetSourcesButton.Click   += GetSourcesButton_Click;
            //
            // GetCompatibleSourcesGroup
            //
            GetCompatibleSourcesGroup.Controls.Add(GetSourcesButton);
            GetCompatibleSourcesGroup.Controls.Add(CompatibleSourcesListView);
            GetCompatibleSourcesGroup.Location = new System.Drawing.Point(0, 0);
            GetCompatibleSourcesGroup.Name     = "GetCompatibleSourcesGroup";
            GetCompatibleSourcesGroup.Size     = new System.Drawing.Size(736, 72);
            GetCompatibleSourcesGroup.TabIndex = 1;
            GetCompatibleSourcesGroup.TabStop  = false;
            GetCompatibleSourcesGroup.Text     = "Select Connected Source";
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
            CompatibleSourcesListView.Location      = new System.Drawing.Point(112, 16);
            CompatibleSourcesListView.MultiSelect   = false;
            CompatibleSourcesListView.Name          = "CompatibleSourcesListView";
            CompatibleSourcesListView.Size          = new System.Drawing.Size(608, 48);
            CompatibleSourcesListView.TabIndex      = 2;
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
            VisaAddress.Width = 136;
            // 
            // CompatibleSourcesControlSmall
            //
            Controls.Add(GetCompatibleSourcesGroup);
            Name = "CompatibleSourcesControlSmall";
            Size = new System.Drawing.Size(744, 80);

            GetCompatibleSourcesGroup.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
