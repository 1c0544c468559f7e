using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace windowsTest {
	partial class TriggerUIComponent {
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox TriggerGroupBox;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label WaitingToArmLabel;
		private System.Windows.Forms.Label WaitingForTriggerLabel;
		private System.Windows.Forms.Label TriggeredLabel;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (m_Request != null))
			{
				DisconnectEvent("Triggered", m_TriggerEventHandler);
				DisconnectEvent("WaitingToArmTrigger", m_WaitToArmTriggerEventHandler);
				DisconnectEvent("WaitForTrigger", m_WaitForTriggerEventHandler);
			}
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
			this.TriggerGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.WaitingToArmLabel = new System.Windows.Forms.Label();
			this.WaitingForTriggerLabel = new System.Windows.Forms.Label();
			this.TriggeredLabel = new System.Windows.Forms.Label();
			this.TriggerGroupBox.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// TriggerGroupBox
			// 
			this.TriggerGroupBox.Controls.Add(this.tableLayoutPanel1);
			this.TriggerGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TriggerGroupBox.Location = new System.Drawing.Point(0, 0);
			this.TriggerGroupBox.Name = "TriggerGroupBox";
			this.TriggerGroupBox.Size = new System.Drawing.Size(147, 89);
			this.TriggerGroupBox.TabIndex = 0;
			this.TriggerGroupBox.TabStop = false;
			this.TriggerGroupBox.Text = "Triggers";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.WaitingToArmLabel, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.WaitingForTriggerLabel, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.TriggeredLabel, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(141, 70);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// WaitingToArmLabel
			// 
			this.WaitingToArmLabel.AutoSize = true;
			this.WaitingToArmLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WaitingToArmLabel.Location = new System.Drawing.Point(3, 0);
			this.WaitingToArmLabel.Name = "WaitingToArmLabel";
			this.WaitingToArmLabel.Size = new System.Drawing.Size(135, 23);
			this.WaitingToArmLabel.TabIndex = 0;
			this.WaitingToArmLabel.Text = "Waiting to Arm Trigger";
			// 
			// WaitingForTriggerLabel
			// 
			this.WaitingForTriggerLabel.AutoSize = true;
			this.WaitingForTriggerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.WaitingForTriggerLabel.Location = new System.Drawing.Point(3, 23);
			this.WaitingForTriggerLabel.Name = "WaitingForTriggerLabel";
			this.WaitingForTriggerLabel.Size = new System.Drawing.Size(135, 23);
			this.WaitingForTriggerLabel.TabIndex = 1;
			this.WaitingForTriggerLabel.Text = "Waiting for Trigger";
			// 
			// TriggeredLabel
			// 
			this.TriggeredLabel.AutoSize = true;
			this.TriggeredLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TriggeredLabel.Location = new System.Drawing.Point(3, 46);
			this.TriggeredLabel.Name = "TriggeredLabel";
			this.TriggeredLabel.Size = new System.Drawing.Size(135, 24);
			this.TriggeredLabel.TabIndex = 2;
			this.TriggeredLabel.Text = "Triggered!";
			// 
			// TriggerUIComponent
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TriggerGroupBox);
			this.Name = "TriggerUIComponent";
			this.Size = new System.Drawing.Size(147, 89);
			this.TriggerGroupBox.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
