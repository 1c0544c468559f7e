/*
 * Renders a 2-D histogram of counts, with frequency bins across and amplitude bins down, as a
 * colour-mapped bitmap inside a WinForms user control. The caller fills settings through the
 * properties and optional setters, then calls PlotHistogram with each new block of counts.
 * PlotHistogram writes log-scaled colour indices into a cached bitmap, and OnPaint scales that
 * bitmap and flips it vertically onto the control beside an optional colour-scale bar. In fade
 * mode, a per-cell decay table carries colours between successive PlotHistogram calls, so cells
 * that drop to zero dim step by step instead of vanishing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace windowsTest
{
    public partial class HistogramControl : UserControl
    {
        /// <summary>
        /// Vertical colour-scale image, built once on the first PlotHistogram call; its palette is
        /// shared with m_Bitmap.
        /// </summary>
        private Bitmap m_PaletteBitmap;
        /// <summary>
        /// Histogram image with one pixel per bin; it is 8bpp indexed normally, or 32bpp ARGB when
        /// Fade is on.
        /// </summary>
        private Bitmap m_Bitmap;
        /// <summary>
        /// m_dx/m_dy hold a pending drawing offset; PlotHistogram copies it into m_ddx/m_ddy, which
        /// OnPaint uses, and then clears it.
        /// </summary>
        private int m_dx;
        private int m_dy;
        private int m_ddx;
        private int m_ddy;
        /// <summary>
        /// Bin counts the current m_Bitmap was allocated for; a mismatch on the next plot forces
        /// reallocation.
        /// </summary>
        private int m_XSize;
        private int m_YSize;
        private bool m_DisplayScale;

        private int m_NumFadingSteps;
        /// <summary>
        /// Indexed [step][colourIndex]; step 0 is full brightness and each later step is darker.
        /// </summary>
        private Color[][] m_FadingTable;
        /// <summary>
        /// One entry per bin: the low 8 bits hold the last colour index drawn and the higher bits
        /// hold the fade step reached.
        /// </summary>
        private int[] m_DecayTable;
        private bool m_Fade;
        /// <summary>
        /// Set when Fade toggles, so the next PlotHistogram rebuilds m_Bitmap in the matching pixel
        /// format.
        /// </summary>
        private bool m_FadeStateChange;

        private bool m_Normalize;
        /// <summary>
        /// Count that maps to the top colour when Normalize is off.
        /// </summary>
        private int m_MaxBinCount;
        private double m_MinFreq;
        private double m_MaxFreq;
        private bool m_LockAspectRatio;

        private bool m_DeEmphasizeNoise;
        /// <summary>
        /// Indexed by bin position without DataOffset, so it must hold at least
        /// FrequencyBins*AmplitudeBins values when DeEmphasizeNoise is used.
        /// </summary>
        private int[] m_NoiseTrace;
        private int[] m_UpperNoiseTrace;
        private int[] m_LowerNoiseTrace;
        private double m_NoiseThreshold;

        public HistogramControl()
        {
            m_DisplayScale = true;
            m_Fade = false;
            m_FadeStateChange = false;
            m_Normalize = false;
            m_LockAspectRatio = true;
            m_DeEmphasizeNoise = false;
            m_NoiseThreshold = 0.1;
            InitializeComponent();
            ContextMenuStrip = contextMenuStrip1;
        }

        #region Properties
        public bool DisplayScale
        {
            get { return m_DisplayScale; }
            set
            {
                if (value != m_DisplayScale)
                {
                    m_DisplayScale = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Changing this does not repaint; the new mode applies from the next PlotHistogram call,
        /// which rebuilds the bitmap.
        /// </summary>
        public bool Fade
        {
            get { return m_Fade; }
            set
            {
                if (m_Fade != value)
                {
                    m_FadeStateChange = true;
                    m_Fade = value;
                }
            }
        }
        public bool Normalize
        {
            get { return m_Normalize; }
            set { m_Normalize = value; }
        }
        public int MaxBinCount
        {
            set { m_MaxBinCount = value; }
        }
        /// <summary>
        /// Setting either frequency bound only updates the axis label text; the label positions are
        /// recomputed in OnPaint.
        /// </summary>
        public double MinFreq
        {
            get { return m_MinFreq; }
            set 
            { 
                m_MinFreq = value;
                MinFreqLabel.Text = FormatFreq(m_MinFreq);
            }
        }
        public double MaxFreq
        {
            get { return m_MaxFreq; }
            set 
            { 
                m_MaxFreq = value;
                MaxFreqLabel.Text = FormatFreq(m_MaxFreq);
            }
        }
        public bool LockAspectRatio
        {
            get { return m_LockAspectRatio; }
            set { m_LockAspectRatio = value; }
        }
        public bool DeEmphasizeNoise
        {
            get { return m_DeEmphasizeNoise; }
            set { m_DeEmphasizeNoise = value; }
        }
        /// <summary>
        /// Rebuilds the band edges around the stored trace, e.g. threshold 0.1 and a noise value of
        /// 200 give upper 210 and lower 190.
        /// </summary>
        public double NoiseThreshold
        {
            get { return m_NoiseThreshold; }
            set
            {
                if (m_NoiseThreshold != value)
                {
                    m_NoiseThreshold = value;
                    if (m_NoiseTrace != null)
                    {
                        for (int i = 0; i < m_NoiseTrace.Length; i++)
                        {
                            m_UpperNoiseTrace[i] = (int)(m_NoiseTrace[i] * (1 + m_NoiseThreshold / 2));
                            m_LowerNoiseTrace[i] = (int)(m_NoiseTrace[i] * (1 - m_NoiseThreshold / 2));
                        }
                    }
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies len values starting at noiseTraceOffset and derives the upper and lower bands
        /// using the current threshold; arrays are reallocated only when len changes.
        /// </summary>
        public void SetNoiseTrace(int[] noiseTrace, int noiseTraceOffset, int len)
        {
            if (m_NoiseTrace == null || m_NoiseTrace.Length != len)
            {
                m_NoiseTrace = new int[len];
            }
            if (m_UpperNoiseTrace == null || m_UpperNoiseTrace.Length != len)
            {
                m_UpperNoiseTrace = new int[len];
            }
            if (m_LowerNoiseTrace == null || m_LowerNoiseTrace.Length != len)
            {
                m_LowerNoiseTrace = new int[len];
            }
            for (int i = 0; i < len; i++)
            {
                m_NoiseTrace[i] = noiseTrace[i + noiseTraceOffset];
                m_UpperNoiseTrace[i] = (int)(noiseTrace[i + noiseTraceOffset] * (1 + m_NoiseThreshold / 2));
                m_LowerNoiseTrace[i] = (int)(noiseTrace[i + noiseTraceOffset] * (1 - m_NoiseThreshold / 2));
            }
        }
        /// <summary>
        /// Picks a unit from the rounded decimal exponent of the magnitude, then prints in exponent
        /// notation, e.g. 2.4e9 gives exponent 9, which is not above 9, so it becomes
        /// "2.400000e+003 MHz".
        /// </summary>
        private string FormatFreq(double freq)
        {
            int exp = (int)Math.Round(Math.Log(Math.Abs(freq), 10));
            if (exp > 9)
            {
                return string.Format("{0:e} GHz", freq/ 1e9);
            }
            else if (exp > 6)
            {
                return string.Format("{0:e} MHz", freq / 1e6);
            }
            else if (exp > 3)
            {
                return string.Format("{0:e} KHz", freq / 1e3);
            }
            else
            {
                return string.Format("{0:e} Hz", freq);
            }
        }
        /// <summary>
        /// Builds an 11x512 indexed image whose top rows use colour index 255 and bottom rows index
        /// 0, so it reads as a colour bar for the histogram.
        /// </summary>
        private unsafe void CreatePalette()
        {
            int paletteWidth = 11;
            int height = 512;
            Rectangle rect;
            int rowPaddedLen;
            //alloc 8bpp bitmap for palette
            //bitmap is (paletteWidth, height)
            rect = new Rectangle(0, 0, paletteWidth, height);
            m_PaletteBitmap = new Bitmap(paletteWidth, height, 
                                        System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            //get raw pointer to bitmap memory
            System.Drawing.Imaging.BitmapData bmpData = m_PaletteBitmap.LockBits(rect, 
					   System.Drawing.Imaging.ImageLockMode.ReadWrite, 
					   System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            IntPtr srcAddr = bmpData.Scan0;
            System.Drawing.Imaging.ColorPalette pal;
            // With width 11 the stride is 12 bytes, and doubling it to 24 makes each of the 256
            // loop passes fill two image rows: 256*24 = 6144 bytes = 512 rows.
            rowPaddedLen = ((paletteWidth + 3) & (~3)) * 2;

            //create bitmap data for palette image
            byte * pBmpRow = (byte*)srcAddr.ToPointer();
            for (int y = 0; y < 256; y++)
            {
                byte val = (byte)(255 - y);
                for (int x = 0; x < rowPaddedLen; x++)
                {
                    *pBmpRow++ = val;
                }
            }

            m_PaletteBitmap.UnlockBits(bmpData);
            //setup palette and set bitmaps' palette
            pal = m_PaletteBitmap.Palette;
            // Index 0 is reserved for empty bins (black); indices 1..255 sweep hue from about 269
            // degrees (violet) down to about 1 degree (red).
            pal.Entries[0] = Color.FromArgb(0, 0, 0);
            for (int i = 1; i < 256; i++)
            {
                pal.Entries[i] = HsbToRgb(270 * (1-i/256.0), 1, 1);
            }
            m_PaletteBitmap.Palette = pal;
        }
        /// <summary>
        /// Each 60-degree sector of hue is one branch; t1 is the position within the sector and is
        /// mirrored on odd sectors. The tangent curve replaces a linear ramp, e.g. hue 30 gives t1
        /// = 1/3 and the colour (255,170,0) rather than (255,127,0).
        /// </summary>
        private Color HsbToRgb(double hue, double saturation, double brightness)
        {
            int branch;
            // A negative hue gives a negative remainder, which falls to the default case and
            // returns black.
            int n = Math.DivRem((int)Math.Floor(hue / 60), 6, out branch);
            double t1 = (hue / 60) - (n*6) - branch;
            if (((branch) & 1) == 1)
            {
                t1 = 1 - t1;
            }
            t1 = Math.Tan(Math.PI / 3 * (1 - t1)) / Math.Sqrt(3);
            int rgb1 = (int)(255 * brightness * (1 - saturation));
            int rgb2 = (int)(255 * brightness);
            int rgb3 = (int)(255 * brightness * (1 - t1 * saturation));
            switch (branch)
	        {
                case 0:
                    return Color.FromArgb(rgb2, rgb3, rgb1);
                case 1:
                    return Color.FromArgb(rgb3, rgb2, rgb1);
                case 2:
                    return Color.FromArgb(rgb1, rgb2, rgb3);
                case 3:
                    return Color.FromArgb(rgb1, rgb3, rgb2);
                case 4:
                    return Color.FromArgb(rgb3, rgb1, rgb2);
                case 5:
                    return Color.FromArgb(rgb2, rgb1, rgb3);
                default:
                    return Color.FromArgb(0, 0, 0);
	        }
        }
        /// <summary>
        /// Each step reuses the palette hues at brightness 1 - step/numSteps, e.g. 4 steps give
        /// brightness 1, 0.75, 0.5 and 0.25. This must be called before plotting with Fade on.
        /// </summary>
        public void SetFadingSteps(int numSteps)
        {
            double val;
            m_NumFadingSteps = numSteps;
            m_FadingTable = new Color[numSteps][];
            val = 1.0/numSteps;
            for (int step = 0; step < numSteps; step++)
            {
                m_FadingTable[step] = new Color[256];
                m_FadingTable[step][0] = Color.FromArgb(0, 0, 0);
                for (int i = 1; i < 256; i++)
			    {
                    m_FadingTable[step][i] = HsbToRgb(270 * (1-i/256.0), 1, 1 - step*val);
			    }
            }
        }
        /// <summary>
        /// A zeroed entry means colour 0 at step 0, so a cleared cell stays black until it receives
        /// a count again.
        /// </summary>
        public void ClearFading()
        {
            if (m_DecayTable != null)
            {
                for (int i = 0; i < m_DecayTable.Length; i++)
                {
                    m_DecayTable[i] = 0;
                }
            }
        }
        #endregion

        #region Overloaded Methods
        protected override void OnSizeChanged(EventArgs e)
        {
            Invalidate();
            base.OnSizeChanged(e);
        }
        /// <summary>
        /// Does nothing until the first PlotHistogram creates m_Bitmap.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int paletteOffset;
            if (m_Bitmap != null)
            {
                if (m_PaletteBitmap != null && m_DisplayScale)
                {
                    // Leaves room for the 10-pixel-wide colour bar drawn at x = 10.
                    paletteOffset = 20;
                }
                else
                {
                    paletteOffset = 0;
                }
                // Nearest-neighbour sampling with half-pixel offset keeps each bin a sharp block
                // when it is enlarged.
                e.Graphics.InterpolationMode = 
                    System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                e.Graphics.PixelOffsetMode = 
                    System.Drawing.Drawing2D.PixelOffsetMode.Half;
                float rescaleValWidth = (float)(Width - 10 - paletteOffset)/(float)m_Bitmap.Width;
                float rescaleValHeight = (float)(Height - 20)/(float)m_Bitmap.Height;
                // Example: a 300x200 control with a 128x64 bitmap and the scale shown gives
                // 270/128 = 2.11 and 180/64 = 2.81, so the scale is 2.11, floored to 2 because it
                // is above 1.
                float rescaleVal = Math.Min(rescaleValHeight, rescaleValWidth);
                if (rescaleVal > 1)
                {
                    rescaleVal = (float)Math.Floor(rescaleVal);
                }
                if (m_LockAspectRatio)
                {
                    rescaleValWidth = rescaleVal;
                    rescaleValHeight = rescaleVal;
                }
                float width = rescaleValWidth*(float)m_Bitmap.Width;
                float height = rescaleValHeight*(float)m_Bitmap.Height;
                // The negative height flips the image, so bitmap row 0 (the first amplitude bin)
                // appears at the bottom and its top edge sits at y = height + 20.
                e.Graphics.DrawImage(m_Bitmap, 10 + paletteOffset + m_dx + m_ddx, height + 20 + m_dy + m_ddy, width, -height);
                if (m_PaletteBitmap != null && m_DisplayScale)
                {
                    e.Graphics.DrawImage(m_PaletteBitmap, 10 , 20, 
                        10, height);
                }
                // Both labels sit one pixel below the histogram's bottom edge; the max label is
                // right-aligned to the histogram's right edge.
                MinFreqLabel.Location = new Point(10 + paletteOffset + m_dx + m_ddx, (int)(height + 20 + m_dy + m_ddy + 1));
                MaxFreqLabel.Location = new Point((int)(10 + paletteOffset + m_dx + m_ddx + width - MaxFreqLabel.Width), (int)(height + 20 + m_dy + m_ddy + 1));
            }
            base.OnPaint(e);
        }
        #endregion
       
        /// <summary>
        /// Data holds FrequencyBins*AmplitudeBins counts starting at DataOffset, laid out row by
        /// row with frequency varying fastest.
        /// </summary>
        public unsafe void PlotHistogram(int[] Data, int DataOffset, 
                          int FrequencyBins, int AmplitudeBins)
        {
            int Hbins = FrequencyBins;
            int Vbins = AmplitudeBins;
            int Length = Hbins * Vbins;
            if (m_PaletteBitmap == null)
            {
                CreatePalette();
            }
            // Reallocation also resets the decay table, so fading history is lost when the bin
            // counts change or Fade toggles.
            if (Hbins != m_XSize || Vbins != m_YSize || m_Bitmap == null || m_FadeStateChange)
            {
                m_XSize = Hbins;
                m_YSize = Vbins;
                if (m_Fade)
                {
                    m_Bitmap = new Bitmap(m_XSize, m_YSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    m_DecayTable = new int[m_XSize * m_YSize];
                }
                else
                {
                    m_Bitmap = new Bitmap(m_XSize, m_YSize, System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
                }
                // Gives the indexed bitmap the same colours as the scale bar.
                m_Bitmap.Palette = m_PaletteBitmap.Palette;
                m_FadeStateChange = false;
            }
            //setup bins and counting factor
            double k = 1;
            //instead of limiting bins to specific number,
            //we use the data to determine the maxvalue
            if (m_Normalize)
            {
                for (int i = 0; i < Length; i++)
                {
                    if (Data[i + DataOffset] > k)
                    {
                        k = Data[i + DataOffset];
                    }
                }
            }
            else
            {
                k = m_MaxBinCount;
            }
            //reduce the resolution of the counts by taking the 
            //logarithm of the bin counts - brings out details
            //of the histogram when plotted using colormap
            k = (k > 1) ? 254.0 / Math.Log10(k) : 1;
            int rowPaddedLen;
            Rectangle rect;
            // 8bpp rows are padded to a multiple of 4 bytes, e.g. 10 bins give 12 bytes, so 2
            // bytes are skipped after each row. 32bpp rows need no padding.
            rowPaddedLen = (m_XSize + 3) & (~3);
            rect = new Rectangle(0, 0, Hbins, Vbins);
            System.Drawing.Imaging.BitmapData bmpData;
            if (m_Fade)
            {
                bmpData = m_Bitmap.LockBits(rect,
                           System.Drawing.Imaging.ImageLockMode.ReadWrite,
                           System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
            else
            {
                bmpData = m_Bitmap.LockBits(rect,
                           System.Drawing.Imaging.ImageLockMode.ReadWrite,
                           System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
            }
            IntPtr dstAddr = bmpData.Scan0;

            //histogramData fills the entry
            byte* pBmpRow = (byte*)dstAddr.ToPointer();
            int* pBmpRow32 = (int*)dstAddr.ToPointer();
            int ox;
            int idx1 = 0;
            for (int y = 0; y < Vbins; y++)
            {
                for (int x = 0; x < Hbins; x++)
                {
                    //adjust the level of the colormap value according to log
                    //count
                    if (Data[idx1 + DataOffset] < 1)
                    {
                        ox = 0;
                    }
                    else
                    {
                        // Math.Min clamps a count above the assumed maximum (possible when
                        // Normalize is off) to 255.
                        ox = Math.Min(
                            //translate the logarithm of count to a
                            //value suitable for colormap display
                            (int)Math.Floor(Math.Log10(Data[idx1 + DataOffset]) * k + 1)
                            , 255);
                    }
                    if (m_Fade)
                    {
                        //if value is 0 then do fading
                        if (ox == 0)
                        {
                            // An empty cell keeps its last colour index and moves one fade step
                            // darker each plot; once it reaches m_NumFadingSteps it turns black
                            // and its entry is reset.
                            int dv = m_DecayTable[y * Hbins + x];
                            int stp = dv >> 8;
                            int cv = dv & 0xff;
                            stp += 1;
                            if (stp >= m_NumFadingSteps)
                            {
                                *pBmpRow32++ = m_FadingTable[0][0].ToArgb();
                                m_DecayTable[y * Hbins + x] = 0;
                            }
                            else
                            {
                                *pBmpRow32++ = m_FadingTable[stp][cv].ToArgb();
                                m_DecayTable[y * Hbins + x] = (stp << 8) | cv;
                            }
                        }
                        else
                        {
                            // A cell with a count starts at full brightness unless noise
                            // de-emphasis dims it.
                            int stp = 0;
                            if (m_DeEmphasizeNoise && m_NoiseTrace[idx1] != 0)
                            {
                                // The closer a count is to the noise trace, the darker its step.
                                // For example, with 4 steps and count 100: noise 20 gives 0.8, so
                                // floor(3.2) = 3 and step 1; noise 90 gives step 4, clamped to the
                                // darkest step, 3.
                                double diffFraction = 
                                    (double)Math.Abs(Data[idx1 + DataOffset] - m_NoiseTrace[idx1]) / Data[idx1 + DataOffset];
                                diffFraction = Math.Floor(diffFraction * m_NumFadingSteps);
                                stp = m_NumFadingSteps - (int)diffFraction;
                                if (stp < 0)
                                {
                                    stp = 0;
                                }
                                else if (stp >= m_NumFadingSteps)
                                {
                                    stp = m_NumFadingSteps - 1;
                                }
                            }
                            *pBmpRow32++ = m_FadingTable[stp][ox].ToArgb();
                            // Records the index and starting step so later empty plots fade from
                            // this colour.
                            m_DecayTable[y * Hbins + x] = (ox) | (stp << 8);
                        }
                    }
                    else
                    {
                        *pBmpRow++ = (byte)ox;
                    }
                    idx1++;
                }
                // Only the 8bpp pointer needs the row padding skipped; in fade mode this pointer
                // is unused.
                pBmpRow += (rowPaddedLen - Hbins);
            }

            m_Bitmap.UnlockBits(bmpData);
            Invalidate();
            // The pending offset takes effect in the repaint that Invalidate has just queued.
            m_ddx = m_dx;
            m_ddy = m_dy;
            if (m_dx != 0 || m_dy != 0)
            {
                m_dx = 0;
                m_dy = 0;
            }
        }

        private void HistogramControl_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Captures the whole control as drawn, including the scale bar and frequency labels.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap b = new Bitmap(Width, Height);
            DrawToBitmap(b, ClientRectangle);
            Clipboard.SetImage(b);
        }

        /// <summary>
        /// Copies the raw bitmap at one pixel per bin, with row 0 at the top of the image rather
        /// than at the bottom as OnPaint draws it.
        /// </summary>
        private void copyOnlyHistogramToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_Bitmap != null)
            {
                Clipboard.SetImage(m_Bitmap);
            }            
        }
    }
}
