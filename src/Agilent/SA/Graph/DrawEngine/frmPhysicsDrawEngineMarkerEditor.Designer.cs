namespace Agilent.SA.Graph.DrawEngine
{
    partial class frmPhysicsDrawEngineMarkerEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MarkerDataGrid = new System.Windows.Forms.DataGridView();
            this.EnabledColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TraceColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ShapeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.MarkerDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // MarkerDataGrid
            // 
            this.MarkerDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MarkerDataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.EnabledColumn,
            this.TraceColumn,
            this.ShapeColumn});
            this.MarkerDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MarkerDataGrid.Location = new System.Drawing.Point(0, 0);
            this.MarkerDataGrid.Name = "MarkerDataGrid";
            this.MarkerDataGrid.Size = new System.Drawing.Size(284, 262);
            this.MarkerDataGrid.TabIndex = 0;
            // 
            // EnabledColumn
            // 
            this.EnabledColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.EnabledColumn.DataPropertyName = "Enabled";
            this.EnabledColumn.HeaderText = "Enabled";
            this.EnabledColumn.Name = "EnabledColumn";
            this.EnabledColumn.Width = 52;
            // 
            // TraceColumn
            // 
            this.TraceColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.TraceColumn.DataPropertyName = "Trace";
            this.TraceColumn.HeaderText = "Trace";
            this.TraceColumn.Name = "TraceColumn";
            this.TraceColumn.Width = 60;
            // 
            // ShapeColumn
            // 
            this.ShapeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ShapeColumn.DataPropertyName = "Shape";
            this.ShapeColumn.HeaderText = "Shape";
            this.ShapeColumn.Items.AddRange(new object[] {
            "Auto",
            "None",
            "Diamond",
            "Box ",
            "Cross",
            "Plus",
            "UpTriangle",
            "DownTriangle",
            "RightTriangle",
            "LeftTriangle",
            "UpHome",
            "DownHome",
            "Splat",
            "NormalFill",
            "Normal",
            "Fixed"});
            this.ShapeColumn.Name = "ShapeColumn";
            // 
            // frmPhysicsDrawEngineMarkerEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.MarkerDataGrid);
            this.Name = "frmPhysicsDrawEngineMarkerEditor";
            this.Text = "frmPhysicsDrawEngineMarkerEditor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPhysicsDrawEngineMarkerEditor_FormClosing);
            this.Load += new System.EventHandler(this.frmPhysicsDrawEngineMarkerEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.MarkerDataGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView MarkerDataGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EnabledColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn TraceColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn ShapeColumn;
    }
}
