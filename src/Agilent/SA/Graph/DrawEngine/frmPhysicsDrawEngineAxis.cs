/*
 * Lets the user edit one axis range of a DrawEngineCtl's CScale through Max, Min, Center and Span
 * boxes. The constructor takes the axis's current range as both the working and the reset range,
 * and Load fills the boxes. Each parsable edit updates m_Min and m_Max, rewrites all four boxes,
 * and writes the range to the graph with a linear axis style. The m_UpdatingDisplay flag marks
 * text changes the form makes itself.
 */
using System;
using System.Windows.Forms;

namespace Agilent.SA.Graph.DrawEngine
{
    public partial class frmPhysicsDrawEngineAxis : Form
    {
        public enum AxisType
        {
            xAxis,
            yAxis
        }

        private DrawEngineCtl m_Engine;
        private AxisType m_WhichAxis;

        private double m_Min;
        private double m_Max;
        private double m_ResetMin;
        private double m_ResetMax;
        private bool m_UpdatingDisplay;

        public frmPhysicsDrawEngineAxis(DrawEngineCtl engineIn, AxisType whichIn)
        {
            m_Engine = engineIn;
            m_WhichAxis = whichIn;

            if (m_WhichAxis == AxisType.xAxis)
            {
                m_Min = m_ResetMin = m_Engine.CScale.XDataMin;
                m_Max = m_ResetMax = m_Engine.CScale.XDataMax;
            }
            else
            {
                m_Min = m_ResetMin = m_Engine.CScale.YMin;
                m_Max = m_ResetMax = m_Engine.CScale.YMax;
            }

            InitializeComponent();
        }

        private void frmPhysicsDrawEngineAxis_Load(object sender, EventArgs e)
        {
            UpdateDisplay();
        }

        /// <summary>
        /// Rewrites a box only if its text fails to parse or parses to a different value, so a box
        /// already holding the exact value keeps its text. Engineering notation is used: 12345
        /// gives log10 ≈ 4.09, pow 3, text "12.35e3"; 0.005 gives pow -3, text "5.00e-3".
        /// </summary>
        private void ChangeDisplay(TextBox textBox, double value)
        {
            double d;
            if (!double.TryParse(textBox.Text, out d) || d != value)
            {
                int pow;
                // Magnitudes below 1E-300, including zero, show as "0.00e0" and skip Log10.
                if (Math.Abs(value) < 1E-300)
                {
                    pow = 0;
                    value = 0;
                }
                else
                {
                    pow = (int)Math.Floor(Math.Log10(Math.Abs(value))/3)*3;
                    value /= Math.Pow(10,pow);
                }
                textBox.Text = value.ToString("f") + "e" + pow.ToString();
            }
        }

        private void UpdateDisplay()
        {
            // The flag is restored rather than cleared because the box writes below raise
            // ValueTextChanged, which calls UpdateDisplay again.
            bool wasUpdatingDisplay = m_UpdatingDisplay;
            m_UpdatingDisplay = true;
            ChangeDisplay(MaxValueTextBox, m_Max);
            ChangeDisplay(MinValueTextBox, m_Min);
            ChangeDisplay(CenterValueTextBox, (m_Max + m_Min)/2);
            ChangeDisplay(SpanValueTextBox, (m_Max - m_Min));
            m_UpdatingDisplay = wasUpdatingDisplay;
        }

        private void ValueTextChanged(object sender, EventArgs e)
        {
            double value;
            TextBox textBox = sender as TextBox;

            try
            {
                // Unparsable or partial text returns at once, leaving the range and the graph
                // unchanged.
                value = double.Parse(textBox.Text);
            }
            catch
            {
                return;
            }

            if (m_UpdatingDisplay)
            {
                // A box rewritten by UpdateDisplay shows the range rounded, so its text leaves the
                // range as it is; the range is still sent on to the graph below.
            }
            else if (textBox == MaxValueTextBox)
            {
                m_Max = value;
            }
            else if(textBox == MinValueTextBox)
            {
                m_Min = value;
            }
            else if (textBox == CenterValueTextBox)
            {
                // Keeps the span: with min 0 and max 10, a center of 20 gives min 15 and max 25.
                double span = m_Max - m_Min;
                m_Min = value - span/2;
                m_Max = value + span/2;
            }
            else if (textBox == SpanValueTextBox)
            {
                // Keeps the center: with min 0 and max 10, a span of 4 gives min 3 and max 7.
                double center = (m_Max + m_Min)/2;
                m_Min = center - value/2;
                m_Max = center + value/2;
            }

            // A reversed range, such as from a negative span, is stored but neither shown nor sent
            // to the graph.
            if (m_Max < m_Min)
            {
                return;
            }

            UpdateDisplay();
            // Automatic refresh is off while the style and both bounds are set, then restored
            // before the explicit refresh calls.
            bool wasRefreshOnChanged = m_Engine.IsRefreshOnChanged;
            m_Engine.IsRefreshOnChanged = false;

            if (m_WhichAxis == AxisType.yAxis)
            {
                m_Engine.CScale.YStyle = YAxisType.YAXISTYPE_Linear;
                m_Engine.CScale.YMax = m_Max;
                m_Engine.CScale.YMin = m_Min;
            }
            else
            {
                m_Engine.CScale.XStyle = XAxisType.XAXISTYPE_Linear;
                m_Engine.CScale.XDataMax = m_Max;
                m_Engine.CScale.XDataMin = m_Min;
            }

            m_Engine.IsRefreshOnChanged = wasRefreshOnChanged;
            m_Engine.RefreshIfChanged();
            m_Engine.Refresh();
        }

        /// <summary>
        /// The restored range reaches the graph through the TextChanged events raised by
        /// UpdateDisplay's writes.
        /// </summary>
        private void ResetButton_Click(object sender, EventArgs e)
        {
            m_Max = m_ResetMax;
            m_Min = m_ResetMin;
            UpdateDisplay();
        }
    }
}
