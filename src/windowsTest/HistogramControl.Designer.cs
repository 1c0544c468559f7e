namespace windowsTest
{
    partial class HistogramControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MinFreqLabel = new System.Windows.Forms.Label();
            this.MaxFreqLabel = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyOnlyHistogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MinFreqLabel
            // 
            this.MinFreqLabel.AutoSize = true;
            this.MinFreqLabel.Location = new System.Drawing.Point(3, 124);
            this.MinFreqLabel.Name = "MinFreqLabel";
            this.MinFreqLabel.Size = new System.Drawing.Size(13, 13);
            this.MinFreqLabel.TabIndex = 0;
            this.MinFreqLabel.Text = "0";
            // 
            // MaxFreqLabel
            // 
            this.MaxFreqLabel.AutoSize = true;
            this.MaxFreqLabel.Location = new System.Drawing.Point(112, 124);
            this.MaxFreqLabel.Name = "MaxFreqLabel";
            this.MaxFreqLabel.Size = new System.Drawing.Size(13, 13);
            this.MaxFreqLabel.TabIndex = 1;
            this.MaxFreqLabel.Text = "1";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.copyOnlyHistogramToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(190, 70);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // copyOnlyHistogramToolStripMenuItem
            // 
            this.copyOnlyHistogramToolStripMenuItem.Name = "copyOnlyHistogramToolStripMenuItem";
            this.copyOnlyHistogramToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.copyOnlyHistogramToolStripMenuItem.Text = "Copy Only Histogram";
            this.copyOnlyHistogramToolStripMenuItem.Click += new System.EventHandler(this.copyOnlyHistogramToolStripMenuItem_Click);
            // 
            // HistogramControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.MaxFreqLabel);
            this.Controls.Add(this.MinFreqLabel);
            this.DoubleBuffered = true;
            this.Name = "HistogramControl";
            this.Load += new System.EventHandler(this.HistogramControl_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label MinFreqLabel;
        private System.Windows.Forms.Label MaxFreqLabel;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyOnlyHistogramToolStripMenuItem;
    }
}
