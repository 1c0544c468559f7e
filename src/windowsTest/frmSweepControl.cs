/*
 * Holds a sweep setup of start, stop, center frequency, span and sweep time, keeps the four
 * frequencies consistent with one another, and raises SweepChanged when an edit changes one of
 * them. The frequency fields hold hertz, while the text boxes show them scaled to the unit picked
 * in the combo box; Parse turns typed text back into hertz. An edit is applied on Enter or on
 * losing focus and goes through the matching Couple method. That method fixes the edited value and
 * recomputes the dependent ones through the property setters, with m_coupling set so those setters
 * store and display without coupling again. Tune mode locks everything but the center frequency
 * and forces the span to zero.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace windowsTest
{
	/// <summary>
	/// Summary description for frmSweepControl.
	/// </summary>
	public class frmSweepControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		private double m_StartFreq;
		private double m_StopFreq;
		private double m_Span;
		private double m_SweepTime;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox SweepTimeTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox CFTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox StopTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox StartTextBox;
		private System.Windows.Forms.RadioButton TuneRadioButton;
		private System.Windows.Forms.RadioButton SweepRadioButton;
		private System.Windows.Forms.GroupBox groupBox1;
        public event EventHandler SweepChanged;
		private System.Windows.Forms.TextBox SpanTextBox;
		private double m_CF;
        private System.Windows.Forms.Label SpanLabel;
        private System.Windows.Forms.ComboBox UnitsComboBox;
		/// <summary>
		/// This is true while a Couple method runs; the frequency setters then only store and
		/// display, which keeps them from calling back into each other.
		/// </summary>
		private bool m_coupling = false;
		/// <summary>
		/// This is the factor from hertz to displayed units: 1, 1e-3, 1e-6 or 1e-9, as set by
		/// CoupleUnits.
		/// </summary>
		private double m_unitsMultiplier = 1;

		public frmSweepControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			// The stored values start as the boxes show them, so a first edit couples with those.
			GetData(out m_StartFreq, out m_StopFreq, out m_SweepTime, out m_CF, out m_Span);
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
            this.label4 = new System.Windows.Forms.Label();
            this.SweepTimeTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CFTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.StopTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.StartTextBox = new System.Windows.Forms.TextBox();
            this.TuneRadioButton = new System.Windows.Forms.RadioButton();
            this.SweepRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.UnitsComboBox = new System.Windows.Forms.ComboBox();
            this.SpanLabel = new System.Windows.Forms.Label();
            this.SpanTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(498, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 17);
            this.label4.TabIndex = 10;
            this.label4.Text = "SweepTime (sec)";
            // 
            // SweepTimeTextBox
            // 
            this.SweepTimeTextBox.Location = new System.Drawing.Point(598, 28);
            this.SweepTimeTextBox.Name = "SweepTimeTextBox";
            this.SweepTimeTextBox.Size = new System.Drawing.Size(99, 20);
            this.SweepTimeTextBox.TabIndex = 9;
            this.SweepTimeTextBox.Text = "1";
            this.SweepTimeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SweepTimeTextBox_KeyPress);
            this.SweepTimeTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.SweepTimeTextBox_Validating);
            this.SweepTimeTextBox.TextChanged += new System.EventHandler(this.SweepTimeTextBox_TextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(105, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "CF";
            // 
            // CFTextBox
            // 
            this.CFTextBox.Location = new System.Drawing.Point(151, 66);
            this.CFTextBox.Name = "CFTextBox";
            this.CFTextBox.Size = new System.Drawing.Size(109, 20);
            this.CFTextBox.TabIndex = 7;
            this.CFTextBox.Text = "50e6";
            this.CFTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CFTextBox_KeyPress);
            this.CFTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.CFTextBox_Validating);
            this.CFTextBox.TextChanged += new System.EventHandler(this.CFTextBox_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(302, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(40, 16);
            this.label2.TabIndex = 6;
            this.label2.Text = "Stop";
            // 
            // StopTextBox
            // 
            this.StopTextBox.Location = new System.Drawing.Point(348, 27);
            this.StopTextBox.Name = "StopTextBox";
            this.StopTextBox.Size = new System.Drawing.Size(109, 20);
            this.StopTextBox.TabIndex = 5;
            this.StopTextBox.Text = "55e6";
            this.StopTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StopTextBox_KeyPress);
            this.StopTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.StopTextBox_Validating);
            this.StopTextBox.TextChanged += new System.EventHandler(this.StopTextBox_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(105, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "Start";
            // 
            // StartTextBox
            // 
            this.StartTextBox.Location = new System.Drawing.Point(151, 28);
            this.StartTextBox.Name = "StartTextBox";
            this.StartTextBox.Size = new System.Drawing.Size(109, 20);
            this.StartTextBox.TabIndex = 3;
            this.StartTextBox.Text = "45e6";
            this.StartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.StartTextBox_KeyPress);
            this.StartTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.StartTextBox_Validating);
            this.StartTextBox.TextChanged += new System.EventHandler(this.StartTextBox_TextChanged);
            // 
            // TuneRadioButton
            // 
            this.TuneRadioButton.Location = new System.Drawing.Point(16, 63);
            this.TuneRadioButton.Name = "TuneRadioButton";
            this.TuneRadioButton.Size = new System.Drawing.Size(68, 24);
            this.TuneRadioButton.TabIndex = 1;
            this.TuneRadioButton.Text = "Tune";
            this.TuneRadioButton.CheckedChanged += new System.EventHandler(this.TuneRadioButton_CheckedChanged);
            // 
            // SweepRadioButton
            // 
            this.SweepRadioButton.Checked = true;
            this.SweepRadioButton.Location = new System.Drawing.Point(16, 24);
            this.SweepRadioButton.Name = "SweepRadioButton";
            this.SweepRadioButton.Size = new System.Drawing.Size(68, 24);
            this.SweepRadioButton.TabIndex = 0;
            this.SweepRadioButton.TabStop = true;
            this.SweepRadioButton.Text = "Sweep";
            this.SweepRadioButton.CheckedChanged += new System.EventHandler(this.SweepRadioButton_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.UnitsComboBox);
            this.groupBox1.Controls.Add(this.SpanLabel);
            this.groupBox1.Controls.Add(this.SpanTextBox);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.SweepTimeTextBox);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.CFTextBox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.StopTextBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.StartTextBox);
            this.groupBox1.Controls.Add(this.TuneRadioButton);
            this.groupBox1.Controls.Add(this.SweepRadioButton);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(712, 105);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Setup";
            // 
            // UnitsComboBox
            // 
            this.UnitsComboBox.Items.AddRange(new object[] {
            "GHz",
            "MHz",
            "KHz",
            "Hz"});
            this.UnitsComboBox.Location = new System.Drawing.Point(598, 64);
            this.UnitsComboBox.Name = "UnitsComboBox";
            this.UnitsComboBox.Size = new System.Drawing.Size(79, 21);
            this.UnitsComboBox.TabIndex = 13;
            this.UnitsComboBox.Text = "Hz";
            this.UnitsComboBox.SelectedIndexChanged += new System.EventHandler(this.UnitsComboBox_SelectedIndexChanged);
            // 
            // SpanLabel
            // 
            this.SpanLabel.Location = new System.Drawing.Point(302, 68);
            this.SpanLabel.Name = "SpanLabel";
            this.SpanLabel.Size = new System.Drawing.Size(40, 16);
            this.SpanLabel.TabIndex = 12;
            this.SpanLabel.Text = "Span";
            // 
            // SpanTextBox
            // 
            this.SpanTextBox.Location = new System.Drawing.Point(348, 63);
            this.SpanTextBox.Name = "SpanTextBox";
            this.SpanTextBox.Size = new System.Drawing.Size(109, 20);
            this.SpanTextBox.TabIndex = 11;
            this.SpanTextBox.Text = "10e6";
            this.SpanTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SpanTextBox_KeyPress);
            this.SpanTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.SpanTextBox_Validating);
            this.SpanTextBox.TextChanged += new System.EventHandler(this.SpanTextBox_TextChanged);
            // 
            // frmSweepControl
            // 
            this.Controls.Add(this.groupBox1);
            this.Name = "SweepControl";
            this.Size = new System.Drawing.Size(712, 110);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		public double StartFreq
		{
			get
			{
				return m_StartFreq;
			}
            // Set from outside, the setter first runs the coupling, which recomputes CF and span
            // and may fire SweepChanged, and then stores the value again. Set from inside a Couple
            // method, it only stores the value and redraws the box.
            set
            {
                if (!m_coupling)
                {
                    CoupleStartFreq(value);
                }
                m_StartFreq = value;
                StartTextBox.Text = ToString(m_StartFreq);
            }
		}
		public double StopFreq
		{
			get
			{
				return m_StopFreq;
			}
            set
            {
                if (!m_coupling)
                {
                    CoupleStopFreq(value);
                }
                m_StopFreq = value;
                StopTextBox.Text = ToString(m_StopFreq);
            }
		}
        /// <summary>
        /// Formats a value in hertz for display in the current unit: 50e6 shown in MHz becomes 50.
        /// </summary>
        private string ToString(double d)
        {
            return (d * m_unitsMultiplier).ToString();
        }
		public double CF
		{
			get
			{
				return m_CF;
			}
            set
            {
                if (!m_coupling)
                {
                    CoupleCF(value);
                }
                m_CF = value;
                CFTextBox.Text = ToString(m_CF);
            }
		}
		public double Span
		{
			get
			{
				return m_Span;
			}
            set
            {
                if (!m_coupling)
                {
                    CoupleSpan(value);
                }
                m_Span = value;
                SpanTextBox.Text = ToString(m_Span);
            }
		}
		public double SweepTime
		{
			get
			{
				return m_SweepTime;
			}
            // Sweep time is neither coupled nor scaled, and setting it from outside raises no
            // event.
            set
            {
                m_SweepTime = value;
                SweepTimeTextBox.Text = m_SweepTime.ToString();
            }
		}

		private void StartTextBox_TextChanged(object sender, System.EventArgs e)
		{
		    
		}

		private void StopTextBox_TextChanged(object sender, System.EventArgs e)
		{
		  
		}

		private void SweepTimeTextBox_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void CFTextBox_TextChanged(object sender, System.EventArgs e)
		{
		  
		}

		private void SpanTextBox_TextChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Parses the box texts as they stand, without unit conversion, so the results are in hertz
		/// only while the unit is Hz, as it is at construction. Text that is not a number throws
		/// here.
		/// </summary>
		private void GetData(out double startFreq, out double stopFreq, out double sweepTime, out double cf, out double span)
		{
			startFreq = double.Parse(this.StartTextBox.Text);
			stopFreq = double.Parse(this.StopTextBox.Text);
			sweepTime = double.Parse(this.SweepTimeTextBox.Text);
			cf = double.Parse(this.CFTextBox.Text);
			span = double.Parse(this.SpanTextBox.Text);
		}

		private void StartTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!IsNumber(this.StartTextBox.Text))
			{
				// Cancelling keeps focus in the box until it holds a number.
				e.Cancel = true;
				return;
			}
			double t = Parse(this.StartTextBox.Text);
			CoupleStartFreq(t);
		}
        /// <summary>
        /// Keeps the stop frequency and recentres: a start of 40e6 with a stop of 55e6 gives a CF
        /// of 47.5e6 and a span of 15e6.
        /// </summary>
        void CoupleStartFreq(double startFreq)
        {
            m_coupling = true;

            double stopFreq = StopFreq;
            CF = startFreq + (stopFreq - startFreq)/2.0;
            Span = (stopFreq - startFreq);

            StopFreq = stopFreq;
            // SweepChanged fires only when the start differs from the stored one.
            if (startFreq != StartFreq)
            {
                StartFreq = startFreq;
                FireSweepChanged();
            }
            m_coupling = false;
        }
        /// <summary>
        /// Mirrors CoupleStartFreq, with the start held fixed: a stop of 65e6 with a start of 45e6
        /// gives a CF of 55e6 and a span of 20e6.
        /// </summary>
        void CoupleStopFreq(double stopFreq)
        {
            m_coupling = true;

            double startFreq = StartFreq;
            CF = startFreq + (stopFreq - startFreq)/2.0;
            Span = (stopFreq - startFreq);

            StartFreq = startFreq;
            if (StopFreq != stopFreq)
            {
                StopFreq = stopFreq;
                FireSweepChanged();
            }
            m_coupling = false;
        }
        /// <summary>
        /// Keeps the center fixed and spreads the span evenly about it: a CF of 50e6 with a span of
        /// 20e6 gives a start of 40e6 and a stop of 60e6.
        /// </summary>
        private void CoupleSpan(double span)
        {
            m_coupling = true;
            double cf = this.CF;
            StartFreq = cf - span/2;
            StopFreq = cf +  span/2;
            CF = cf;
            // Start, stop and CF are redrawn even when the span is unchanged, but SweepChanged
            // fires only when the span differs.
            if (Span != span)
            {                    
                Span = span;
                FireSweepChanged();
            }
            m_coupling = false;
        }
        /// <summary>
        /// Sweep time depends on nothing else, so this needs only the guard and the change test.
        /// </summary>
        private void CoupleSweepTime(double st)
        {
            m_coupling = true;
            if (st != SweepTime)
            {
                SweepTime = st;
                FireSweepChanged();
            }
            m_coupling = false;

        }

        private void FireSweepChanged()
        {
            if (SweepChanged != null)
            {
                // Listeners get a null sender and read the new values from the properties.
                SweepChanged(null, new EventArgs());
            }
        }


        /// <summary>
        /// Keeps the span and moves both edges: a CF of 60e6 with a span of 10e6 gives a start of
        /// 55e6 and a stop of 65e6.
        /// </summary>
        private void CoupleCF(double cf)
        {
            m_coupling = true;
            double span = this.Span;
            StartFreq = cf - span/2;
            StopFreq = cf +  span/2;
            if (CF != cf)
            {                    
                CF = cf;
                // Span is written back unchanged, which only refreshes its box.
                Span = span;
                FireSweepChanged();
            }
            m_coupling = false;
        }
        /// <summary>
        /// True when the text reads as a number, so Parse and the sweep time's parse succeed.
        /// </summary>
        private bool IsNumber(string s)
        {
            double v;
            return double.TryParse(s, out v);
        }
        /// <summary>
        /// Converts displayed units back to hertz using the inverse of m_unitsMultiplier: 50 typed
        /// while MHz is picked becomes 50e6. The exact comparisons match because CoupleUnits
        /// assigns only these same literals; the Hz multiplier of 1 falls through to the last
        /// branch.
        /// </summary>
        private double Parse(string s)
        {
            double v = double.Parse(s);
            if (m_unitsMultiplier == 1.0e-9)
            {
                return v * 1.0e9;
            } 
            else if (m_unitsMultiplier == 1.0e-6)
            {
                return v * 1.0e6;
            }
            else if (m_unitsMultiplier == 1.0e-3)
            {
                return v * 1.0e3;
            }
            else
            {
                return v;
            }
        }

		/// <summary>
		/// Span, CF and stop are validated the same way as start, each through its own Couple
		/// method.
		/// </summary>
		private void SpanTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!IsNumber(this.SpanTextBox.Text))
			{
				e.Cancel = true;
				return;
			}
			double t = Parse(this.SpanTextBox.Text);
			CoupleSpan(t);
		}

		private void CFTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!IsNumber(this.CFTextBox.Text))
			{
				e.Cancel = true;
				return;
			}
			double t = Parse(this.CFTextBox.Text);
            CoupleCF(t);
		}

		private void StopTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!IsNumber(this.StopTextBox.Text))
			{
				e.Cancel = true;
				return;
			}
			Double t = Parse(this.StopTextBox.Text);
            CoupleStopFreq(t);            
		}
        /// <summary>
        /// This is the combo box text, which may have been typed rather than picked.
        /// </summary>
        public string Units
        {
            get
            {
                return UnitsComboBox.Text;
            }
            
        }
        /// <summary>
        /// Only the multiplier and the displayed text change; the stored hertz values stay as they
        /// are and no SweepChanged is raised. Text matching none of the cases leaves the multiplier
        /// unchanged. Sweep time is not rewritten, since it has no frequency unit.
        /// </summary>
        private void CoupleUnits()
        {
            switch (UnitsComboBox.Text)
            {
                case "GHz":
                    m_unitsMultiplier = 1.0e-9;
                    break;
                case "MHz":
                    m_unitsMultiplier = 1.0e-6;
                    break;
                case "KHz":
                    m_unitsMultiplier = 1.0e-3;
                    break;
                case "Hz":
                    m_unitsMultiplier = 1.0;
                    break;
            }

            // For example, with 45e6 stored and GHz picked, the start box shows 0.045.
            this.SpanTextBox.Text = ToString(m_Span);
            this.StopTextBox.Text = ToString(m_StopFreq);
            this.StartTextBox.Text = ToString(m_StartFreq);
            this.CFTextBox.Text = ToString(m_CF);
        }

        private void UnitsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CoupleUnits();            
        }

        private void SpanTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {            
            // Enter applies a number at once, as losing focus does, and Handled stops the beep;
            // Enter on text that is no number is left to the box.
            if (e.KeyChar == '\r' && IsNumber(SpanTextBox.Text))
            {                
                e.Handled = true;
                double t = Parse(this.SpanTextBox.Text);
                CoupleSpan(t);
            }
        }

        private void CFTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && IsNumber(CFTextBox.Text))
            {
                e.Handled = true; // Stops the 'Beep'
                double d = Parse(CFTextBox.Text);
                CoupleCF(d);
            }
        }

        private void StartTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && IsNumber(StartTextBox.Text))
            {                
                e.Handled = true;
                double d = Parse(StartTextBox.Text);
                CoupleStartFreq(d);
            }
        }

        private void StopTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && IsNumber(StopTextBox.Text))
            {
                e.Handled = true;
                double d = Parse(StopTextBox.Text);
                CoupleStopFreq(d);
            }
        }

        /// <summary>
        /// Sweep mode makes every value editable again; the stored values stay as Tune left them.
        /// </summary>
        private void SweepRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            StartTextBox.Enabled = true;
            StopTextBox.Enabled = true;
            CFTextBox.Enabled = true;
            SpanTextBox.Enabled = true;
            SweepTimeTextBox.Enabled = true;
        }
        private void Couple()
        {
        }

        private void TuneRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Only CF stays editable in Tune mode.
            StartTextBox.Enabled = false;
            StopTextBox.Enabled = false;
            CFTextBox.Enabled = true;
            SpanTextBox.Enabled = false;
            SweepTimeTextBox.Enabled = false;
            // Make sure that they are in the correct state
            Span = 0;
            // Setting Span to 0 went through CoupleSpan, which collapsed start and stop onto CF (a
            // CF of 50e6 with a span of 10e6 gives start and stop of 50e6 and one SweepChanged).
            // CoupleCF then reapplies the CF box value in hertz, firing again only if that value
            // differs from the stored CF.
            CoupleCF(Parse(CFTextBox.Text));

        }

        private void SweepTimeTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsNumber(SweepTimeTextBox.Text))
            {
                e.Cancel = true;
                return;
            }
            // Could be ints or floats no units so don't use Parse
            CoupleSweepTime(double.Parse(SweepTimeTextBox.Text));
        }

        private void SweepTimeTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' && IsNumber(SweepTimeTextBox.Text))
            {
                e.Handled = true;
                // Could be ints or floats no units so don't use Parse
                CoupleSweepTime(double.Parse(SweepTimeTextBox.Text));
            }
        }
	}
}
