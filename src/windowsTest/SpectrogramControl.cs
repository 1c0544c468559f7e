/*
 * Renders a scrolling spectrogram. Each scan of doubles is mapped through MinValue..MaxValue to a
 * palette index 0..255 and written as one row of an 8-bit indexed bitmap that is FrequencyBins
 * wide and ScanLines tall; OnPaint stretches it beside a color scale. Callers add rows with
 * AddScan or FillInScan and move the view with ScrollLines or ShowLine, while TopOfScreen and
 * BottomOfScreen track which absolute scan numbers the bitmap rows hold. Moving the view shifts
 * the bitmap pixels, and ShowLine also raises ExposeScan so a listener can refill the uncovered
 * rows. The palette and the spectrogram bitmap are built lazily on the first FillInScan.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace windowsTest {
public partial class SpectrogramControl : UserControl {
  	private bool m_DisplayScale;
  	private Bitmap m_PaletteBitmap;
  	private Bitmap m_SpectrogramBitmap;
    private uint m_FrequencyBins;
    private uint m_ScanLines;

    /// <summary>
    /// Row index where AddScan writes next. Once it reaches ScanLines-1 it stays there, so later
    /// scans overwrite the last row until a scroll frees space.
    /// </summary>
    private uint m_CurrentDrawLine;
    private bool m_UpdateDisplay;
    /// <summary>
    /// Absolute scan numbers held at bitmap row 0 and at the last drawn row; after AddScan and
    /// ScrollLines, BottomOfScreen equals TopOfScreen plus CurrentDrawLine.
    /// </summary>
    private uint m_TopOfScreen;
    private uint m_BottomOfScreen;

    private bool m_ShowMarker;
    /// <summary>
    /// Marker position in bitmap rows relative to TopOfScreen, not in pixels.
    /// </summary>
    private uint m_MarkerLine;

	/// <summary>
	/// Range mapped linearly onto palette indices 0..255 by FillInScan; changing it does not redraw
	/// rows already written.
	/// </summary>
	private double m_MinValue;
	private double m_MaxValue;

	public delegate void ExposeScanEventHandler( object sender, SpectrogramScanExposeEventArgs arg);
	public event ExposeScanEventHandler ExposeScan;

	public SpectrogramControl() {
        m_DisplayScale = true;
        m_FrequencyBins = 1024;
        m_ScanLines = 100;

		m_UpdateDisplay = true;
		m_MinValue = -140;
		m_MaxValue = 20;

		InitializeComponent();
		// Attaches the Copy menu so it opens on a right-click anywhere in the control.
		this.ContextMenuStrip = contextMenuStrip1;
	}

    public uint FrequencyBins {
	    get { return m_FrequencyBins; }
	    set {
            if (m_FrequencyBins!=value) {
                m_FrequencyBins = value;
				// Dropping the bitmap makes the next FillInScan rebuild it at the new size;
				// TopOfScreen and BottomOfScreen keep their values.
				m_SpectrogramBitmap = null;
				m_CurrentDrawLine = 0;
		    }
	    }
    }

    public uint ScanLines {
	    get { return m_ScanLines; }
	    set {
           if (m_ScanLines!=value) {
               m_ScanLines = value;
				m_SpectrogramBitmap = null;
				m_CurrentDrawLine = 0;
		    }
	    }
    }

    public uint CurrentDrawLine { get { return m_CurrentDrawLine; } }
    public uint TopOfScreen { get { return m_TopOfScreen; } }
    public uint BottomOfScreen { get { return m_BottomOfScreen; } }

    public bool ShowMarker {
	    get { return m_ShowMarker; }
	    set {
            if (value != m_ShowMarker) {
				m_ShowMarker = value;
                if (UpdateDisplay) {
					Invalidate();
                }
			}
		}
    }

	/// <summary>
    /// Given a line number relative to the current screen, set the marker line   
	/// </summary>
    public uint MarkerLine {
	    get { return m_MarkerLine; }
	    set {
   	        // Value is relative to the top of the screen and is clamped to the bottom of the
   	        // screen, so a marker can never sit past the last drawn row.
   	        uint newMarker = value;
            if (newMarker > m_BottomOfScreen - m_TopOfScreen)
                newMarker = m_BottomOfScreen - m_TopOfScreen;
            if (newMarker!=m_MarkerLine) {
                m_MarkerLine = newMarker;
	            if (m_ShowMarker  && UpdateDisplay)
					Invalidate();
		    }
	    }
    }

	public uint MarkerLineAbsolute {
		get { return MarkerLine + m_TopOfScreen;}
		// Unsigned subtraction: a value below TopOfScreen wraps to a huge number, which the
		// MarkerLine clamp then pulls down to the bottom of the screen.
		set { MarkerLine = value - m_TopOfScreen;}
	}

	public bool DisplayScale {
	    get { return m_DisplayScale; }
	    set {
		    if(value!=m_DisplayScale) {
			    m_DisplayScale = value;
			    Invalidate();
		    }
	    }
    }
    public bool UpdateDisplay {
	    get { return m_UpdateDisplay; }
	    set {
            // Setting true always repaints, even when it was already true, so a caller can add
            // many scans with it false and flush once by setting it true.
            m_UpdateDisplay = value;
            if (m_UpdateDisplay)
                Invalidate();
	    }
    }

    public double MinValue {
	    get { return m_MinValue; }
	    set { m_MinValue = value; }
    }
	public double MaxValue {
	    get { return m_MaxValue; }
	    set { m_MaxValue = value; }
    }

	public void Clear() {
		// Resets the view to scan 0 and blackens the bitmap; sizes and palette are kept.
		m_TopOfScreen = m_BottomOfScreen = m_CurrentDrawLine = 0;
		ClearBitMap();
		if (m_UpdateDisplay)
			Invalidate();
    }

	private void ClearBitMap() {
		if (m_SpectrogramBitmap!=null) {
            Rectangle r = new Rectangle(0,0,(int)m_FrequencyBins, (int)m_ScanLines);
			// A zero-filled buffer written over every row gives each pixel palette index 0, which
			// CreatePalette makes black.
			BitmapData bmpData = m_SpectrogramBitmap.LockBits(r,ImageLockMode.WriteOnly,PixelFormat.Format8bppIndexed);
			byte[] bmpBytes = new byte[bmpData.Stride*bmpData.Height];
			Marshal.Copy(bmpBytes,0,bmpData.Scan0,bmpBytes.Length);
			m_SpectrogramBitmap.UnlockBits(bmpData);
		}
    }

	/// <summary>
	/// scroll the spectogram down n number of lines.  
	/// </summary>
	/// <param name="scrollLines">number of lines to scroll</param>
	public void ScrollLines(uint scrollLines) {
		m_TopOfScreen += scrollLines;

		// Example with CurrentDrawLine 50: scrolling 20 pans the rows up by 20 and leaves
		// CurrentDrawLine at 30 and BottomOfScreen at TopOfScreen+30; scrolling 150 with 100 rows
		// clears the bitmap instead.
		if (scrollLines>m_ScanLines) {
			m_CurrentDrawLine = 0;
			if (m_SpectrogramBitmap!=null)
				ClearBitMap();
		}
		else {
			if (m_SpectrogramBitmap!=null)
				PanBitmap(PanDirection.up,scrollLines);
			if (m_CurrentDrawLine>scrollLines)
				m_CurrentDrawLine -= scrollLines;
			else
				m_CurrentDrawLine = 0;
		}

		m_BottomOfScreen = m_TopOfScreen+m_CurrentDrawLine;
		CheckBounds();
		if (m_UpdateDisplay)
			Invalidate();
    }


    private enum PanDirection {
    	up,
    	down
    }
	private void PanBitmap(PanDirection direction, uint lines) {
 		Rectangle r = new Rectangle(0,0,(int)m_FrequencyBins, (int)m_ScanLines);
		BitmapData bmpData = m_SpectrogramBitmap.LockBits(r,ImageLockMode.ReadWrite,PixelFormat.Format8bppIndexed);
		byte[] bmpBytes = new byte[bmpData.Stride*bmpData.Height];
		if (direction==PanDirection.up)
    	    Marshal.Copy(IntPtr.Add(bmpData.Scan0,bmpData.Stride*(int)lines),bmpBytes,0,bmpData.Stride*(int)(m_ScanLines-lines));
		else
    	    Marshal.Copy(bmpData.Scan0,bmpBytes,(int)lines*bmpData.Stride,bmpData.Stride*(int)(m_ScanLines-lines));
		Marshal.Copy(bmpBytes,0,bmpData.Scan0,bmpData.Stride*(int)m_ScanLines);
		m_SpectrogramBitmap.UnlockBits(bmpData);
    }
	/// <summary>
	/// Builds the 11x512 gradient drawn as the color scale; its palette is also given to the
	/// spectrogram bitmap.
	/// </summary>
	private unsafe void CreatePalette()	{
		int paletteWidth = 11;
		int paletteHeight = 512;
		//create palette
		Rectangle r = new Rectangle(0,0,paletteWidth,paletteHeight);
		m_PaletteBitmap = new Bitmap(paletteWidth,paletteHeight,PixelFormat.Format8bppIndexed);

		BitmapData bmpData = m_PaletteBitmap.LockBits(r,ImageLockMode.ReadWrite,PixelFormat.Format8bppIndexed);
		IntPtr pNative = bmpData.Scan0;

		ColorPalette p;
		// A row of 11 pixels is padded to 12 bytes, so 24 bytes cover two rows. The loop therefore
		// writes each index from 255 down to 0 onto two consecutive rows, filling all 512 rows
		// with the highest value at the top.
		int stride = ((paletteWidth+3)&-4)*2;
		byte *pPix;

		pPix = (byte*)pNative.ToPointer();
		for( int i=0; i < 256; ++i) {
			byte pixVal = (byte)(255-i);
			for(int j=0; j < stride; ++j)
				*pPix++ = pixVal;
		}
	    m_PaletteBitmap.UnlockBits(bmpData);

		p = m_PaletteBitmap.Palette;
		// Index 0 is black; it is used for values at or below MinValue and for cleared rows.
		// Indices 1..255 sweep the hue from near 270 degrees down toward 0 at full saturation and
		// brightness, so low values are violet-blue and high values red.
		p.Entries[0] = Color.FromArgb(0,0,0);
		for (int i=1; i<256; i++)
			p.Entries[i] = HsbToRgb(270*(1-i/256.0),1,1);
		m_PaletteBitmap.Palette = p;
	}

	private Color HsbToRgb(double hue, double saturation, double brightness)	{
		int iHue;
		// Splits the hue into a 60-degree sector iHue (0..5) and a fraction k2 within it, mirrored
		// in odd sectors. Example: hue 90 gives sector 1 and k2 0.5, the tan step makes k2 1/3,
		// and the result is (170,255,0).
		int k = Math.DivRem((int)Math.Floor(hue/60),6,out iHue);
		double k2 = hue/60-k*6-iHue;
		if ((iHue&1)==1)
			k2 = 1-k2;

		// Reshapes the fraction so the blended channel p runs from 0 at k2=0 (tan(pi/3)/sqrt3 = 1)
		// to full at k2=1.
		k2 = Math.Tan(Math.PI/3*(1-k2))/Math.Sqrt(3);

		// m is the lowest channel, n the highest and p the blended one; the sector decides which
		// of red, green and blue each one becomes.
		int m = (int) (255*brightness*(1-saturation));
		int n = (int) (255*brightness);
		int p = (int) (255*brightness*(1-k2*saturation));
		switch(iHue) {
	        case 0:
	            return Color.FromArgb(n,p,m);
	        case 1:
	            return Color.FromArgb(p,n,m);
	        case 2:
	            return Color.FromArgb(m,n,p);
	        case 3:
	            return Color.FromArgb(m,p,n);
	        case 4:
	            return Color.FromArgb(p,m,n);
	        case 5:
				return Color.FromArgb(n,m,p);
		}
		// Reached only for a negative hue, whose remainder is negative; CreatePalette passes only
		// hues above 0.
		return Color.FromArgb(0,0,0);
    }

    /// <summary>
    /// Does not scroll: with 100 rows, every scan after the 100th overwrites row 99 until a caller
    /// calls ScrollLines.
    /// </summary>
    public void AddScan(double[] values, int offset, int len) {
        FillInScan(m_CurrentDrawLine, values, offset, len); 
		m_CurrentDrawLine++;
		if (m_CurrentDrawLine>=m_ScanLines)
            m_CurrentDrawLine = m_ScanLines-1;

		m_BottomOfScreen = m_TopOfScreen+m_CurrentDrawLine;
		CheckBounds();
    }

	public void FillInScan(uint scanNumber, double[] values, int offset, int len)	{
		BitmapData bmpData = null;
		// The palette and the bitmap are created before the range check, so even an out-of-range
		// scanNumber creates them.
		if (m_PaletteBitmap==null)
			CreatePalette ();

		if (m_SpectrogramBitmap==null) {
			m_SpectrogramBitmap = new Bitmap((int)m_FrequencyBins,(int)m_ScanLines,PixelFormat.Format8bppIndexed);
			m_SpectrogramBitmap.Palette = m_PaletteBitmap.Palette;
		}

        if (scanNumber>=m_ScanLines)
            return;

		Rectangle r = new Rectangle(0,0,(int)m_FrequencyBins, (int)m_ScanLines);
		try {
			bmpData = m_SpectrogramBitmap.LockBits(r,ImageLockMode.WriteOnly,PixelFormat.Format8bppIndexed);
			// Bins past len stay 0 and so show as black, because the full row of FrequencyBins
			// bytes is written.
			byte[] bmpBytes = new byte[m_FrequencyBins];
			IntPtr pNative = IntPtr.Add(bmpData.Scan0,bmpData.Stride*(int)scanNumber);

			for (int i=0; i<len; i++) {
				// Linear map with truncation: with the default range -140..20, a value of -60
				// gives 80*255/160 = 127, while 30 gives 286 and is clamped to 255.
				int rawVal = (int)((values[i+offset]-m_MinValue)*255/(m_MaxValue-m_MinValue));
				if (rawVal>255)	rawVal = 255;
				if (rawVal<0)	rawVal = 0;
				bmpBytes[i] = (byte )rawVal;
			}
			Marshal.Copy(bmpBytes,0,pNative,(int)m_FrequencyBins);
		}
		finally {
			if (bmpData!=null) 
				m_SpectrogramBitmap.UnlockBits(bmpData);
		}
		if (m_UpdateDisplay)
			Invalidate();
	}

	/// <summary>
	/// Show the given scan line
	/// </summary>
	/// <param name="lineNumber"></param>
	public void ShowLine (uint lineNumber) {
		uint topOfRefresh = 0;
		uint bottomOfRefresh = 0;
		// Does nothing when the scan is already between TopOfScreen and BottomOfScreen, inclusive.
		if (lineNumber>=m_TopOfScreen && lineNumber<=m_BottomOfScreen) {
			return;
		}
		// Scan above the view: shifts the rows down by the gap l and asks the listener for the l
		// uncovered rows at the top, starting at lineNumber. If the gap exceeds ScanLines, the
		// bitmap is cleared and ScanLines rows are requested.
		if (lineNumber<m_TopOfScreen) {
			uint l = m_TopOfScreen-lineNumber;
			if (l>m_ScanLines) {
				ClearBitMap();
				topOfRefresh = 0; bottomOfRefresh = m_ScanLines;
			} else {
				PanBitmap(PanDirection.down,l);
				topOfRefresh = 0; bottomOfRefresh = l;
			}
			m_TopOfScreen -= l;
			if (l<=m_BottomOfScreen)
				m_BottomOfScreen -= l;
			else
				m_BottomOfScreen = m_TopOfScreen;
			RefreshBitmap(lineNumber,topOfRefresh,bottomOfRefresh);
		}
		else {
			uint l = lineNumber-m_BottomOfScreen;
			uint newScan;
			if (l>m_ScanLines) {
				ClearBitMap();
				topOfRefresh = 0;
				bottomOfRefresh = m_ScanLines;
				newScan = lineNumber - m_ScanLines;
			} else {
				PanBitmap(PanDirection.up,l);
				topOfRefresh = m_ScanLines-l;
				bottomOfRefresh = m_ScanLines;
				newScan = lineNumber - l;
			}
			m_TopOfScreen += l;
			m_BottomOfScreen += l;
			RefreshBitmap(newScan,topOfRefresh,bottomOfRefresh);
		}

		CheckBounds();
		if (m_UpdateDisplay)
			Invalidate();
	}


	private void RefreshBitmap(uint lineNumber, uint topOfRefresh, uint bottomOfRefresh) {
		// Converts the half-open row range into the event's count and start row.
		OnExposeScan( new SpectrogramScanExposeEventArgs(lineNumber, bottomOfRefresh-topOfRefresh, topOfRefresh));
	}

	protected virtual void OnExposeScan(SpectrogramScanExposeEventArgs args) {
		if (ExposeScan != null) {
			ExposeScan(this,args);
		}
	}

    protected override void OnSizeChanged(EventArgs e) {
	    Invalidate();
	    base.OnSizeChanged(e);
    }

    /// <summary>
    /// Draws the scale in a 10-pixel strip at x 10 and the spectrogram from x 30 to Width-10, both
    /// from y 20 to the bottom and stretched, so each bitmap row is (Height-20)/ScanLines pixels
    /// tall.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
	    if (m_PaletteBitmap!=null && m_DisplayScale)
		    e.Graphics.DrawImage(m_PaletteBitmap,10,20,10,Height-20);
	    if (m_SpectrogramBitmap!=null) {
		    e.Graphics.DrawImage(m_SpectrogramBitmap,30,20,Width-40,Height-20);
	    }
		if (m_ShowMarker) {
		    Color c = Color.FromArgb(128,Color.White);

			// Example: Height 220, 100 rows and marker 50 give y = 20 + 50*200/100 = 120; the line
			// is drawn in half-transparent white.
			int y = 20 + (int) ((m_MarkerLine* (Height-20))/m_ScanLines);
			using (Pen pen = new Pen(c))
				e.Graphics.DrawLine(pen,30,y,Width-10,y);
		}
	}

	#region Error checking
	/// <summary>
	/// Only writes trace messages; it never adjusts the view.
	/// </summary>
	private void CheckBounds() {
		if (m_BottomOfScreen<m_TopOfScreen) 
			Trace.WriteLine("screen is inverted??");
		if (m_BottomOfScreen-m_TopOfScreen>m_ScanLines) 
			Trace.WriteLine("Screen showing too many lines?");
	}
	#endregion

	#region Copy
	/// <summary>
	/// Copies the geometry, view and marker state and clones the bitmap, so the two controls no
	/// longer share pixels. The value range, palette bitmap and event handlers are not copied, and
	/// the scale appears only after this control's own first FillInScan.
	/// </summary>
	public void CopyFrom(SpectrogramControl copy) {
		this.m_DisplayScale = copy.m_DisplayScale;
		this.m_FrequencyBins = copy.m_FrequencyBins;
		this.m_ScanLines = copy.m_ScanLines;
		this.m_CurrentDrawLine = copy.m_CurrentDrawLine;
		this.m_UpdateDisplay = copy.m_UpdateDisplay;
		this.m_TopOfScreen = copy.m_TopOfScreen;
		this.m_BottomOfScreen = copy.m_BottomOfScreen;
        this.m_ShowMarker = copy.m_ShowMarker;
        this.m_MarkerLine = copy.m_MarkerLine;

		if (copy.m_SpectrogramBitmap==null)
			this.m_SpectrogramBitmap = null;
		else
			this.m_SpectrogramBitmap = copy.m_SpectrogramBitmap.Clone() as Bitmap;
	}
	#endregion

	private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
		// Renders the whole control at its on-screen size, including the scale and the marker.
		Bitmap copyBitmap = new Bitmap(this.Width,this.Height);
		DrawToBitmap(copyBitmap,ClientRectangle);
		Clipboard.SetImage(copyBitmap);
	}

	private void copyOnlySpectrogramToolStripMenuItem_Click(object sender, EventArgs e) {
		// Copies the raw bitmap at FrequencyBins by ScanLines pixels, without stretching.
		if (m_SpectrogramBitmap!=null)
			Clipboard.SetImage(m_SpectrogramBitmap);
	}

	/// <summary>
	/// Describes the rows uncovered by ShowLine. ScanNumber is the first absolute scan to supply,
	/// NumberOfScans is how many, and ScreenPosition is the bitmap row where they start; a handler
	/// can write them with FillInScan.
	/// </summary>
	public class SpectrogramScanExposeEventArgs {
    	private uint m_ScanNumber;
    	private uint m_NumberOfScans;
    	private uint m_ScreenPosition;

    	public SpectrogramScanExposeEventArgs(uint scanNumber, uint numberOfScans, uint screenPosition) {
    		m_ScanNumber = scanNumber;
    		m_NumberOfScans = numberOfScans;
    		m_ScreenPosition = screenPosition;
    	}

    	public uint ScanNumber { 
    		get { return m_ScanNumber; }
    	}

    	public uint NumberOfScans {
    		get { return m_NumberOfScans; }
    	}
    	
    	public uint ScreenPosition {
    		get { return m_ScreenPosition; }
    	}
    }
}
}
