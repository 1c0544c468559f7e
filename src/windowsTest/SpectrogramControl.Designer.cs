using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace windowsTest {
public partial class SpectrogramControl {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
	private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
	private System.Windows.Forms.ToolStripMenuItem copyOnlySpectrogramToolStripMenuItem;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
	}

	#region Component Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
		this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.copyOnlySpectrogramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.contextMenuStrip1.SuspendLayout();
		this.SuspendLayout();
		// 
		// contextMenuStrip1
		// 
		this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.copyToolStripMenuItem,
				this.copyOnlySpectrogramToolStripMenuItem});
		this.contextMenuStrip1.Name = "contextMenuStrip1";
		this.contextMenuStrip1.Size = new System.Drawing.Size(202, 70);
		// 
		// copyToolStripMenuItem
		// 
		this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
		this.copyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
		this.copyToolStripMenuItem.Text = "Copy";
		this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
		// 
		// copyOnlySpectrogramToolStripMenuItem
		// 
		this.copyOnlySpectrogramToolStripMenuItem.Name = "copyOnlySpectrogramToolStripMenuItem";
		this.copyOnlySpectrogramToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
		this.copyOnlySpectrogramToolStripMenuItem.Text = "Copy Only Spectrogram";
		this.copyOnlySpectrogramToolStripMenuItem.Click += new EventHandler(this.copyOnlySpectrogramToolStripMenuItem_Click);
		// 
		// SpectrogramControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.DoubleBuffered = true;
		this.Name = "SpectrogramControl";
		this.Size = new System.Drawing.Size(264, 179);
		this.contextMenuStrip1.ResumeLayout(false);
		this.ResumeLayout(false);
	}
	#endregion
}
}
