/*
 * Takes real-time spectrum analyzer frames, wrapped in small holder classes, and draws them on
 * draw-engine controls and WinForms labels. The caller first assigns the display controls, labels,
 * check boxes and the frequency, amplitude and impedance settings through properties; each Plot
 * method then reads these to set axes and feed data. Shared state links the calls. PlotHistogram
 * keeps a stored noise histogram between frames and records LinearMode. PlotHistogram and
 * PlotSpectrum swap the persistence and white trace displays in z-order according to
 * UpdateWhiteTrace. The spectrogram and powergram paths scroll their controls so each new batch of
 * scan lines fits.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Graph.DrawEngine;
using Agilent.SAPhysics.RealTimeSA;
using Agilent.SAPhysics;
using Agilent.Physics;

namespace windowsTest
{
    /// <summary>
    /// Holds references to the display controls and status labels plus the scale settings, all set
    /// by the caller; each Plot method draws one kind of frame onto them.
    /// </summary>
    public class RealTimeSADrawer
    {
        /// <summary>
        /// Everything needed to draw the 3D Persistence Map.
        /// </summary>
        public class HistogramDrawerData
        {
            double m_Span;
            /// <summary>
            /// Count grid of FrequencyBins × AmplitudeBins cells starting at m_SourceDataOffset;
            /// PlotHistogram may lower these counts in place when noise subtraction is on, so
            /// writes land in whatever array the constructor received.
            /// </summary>
            int[] m_SourceData;
            int m_SourceDataOffset;
            int m_FrequencyBins;
            NewPersistenceDataEventArgs m_EventArgs;

            /// <summary>
            /// Takes span, grid, offset and bin count straight from the event arguments.
            /// </summary>
            public HistogramDrawerData(NewPersistenceDataEventArgs eventArgs)
            {
                m_Span = eventArgs.Span;
                m_SourceData = eventArgs.Histogram;
                m_SourceDataOffset = eventArgs.HistogramOffset;
                m_FrequencyBins = eventArgs.FrequencyBins;
                m_EventArgs = eventArgs;
            }

            /// <summary>
            /// Lets the caller supply its own buffer, offset, bin count and span; AmplitudeBins,
            /// FFTCount and the overflow flags are still read from the event arguments kept here.
            /// </summary>
            public HistogramDrawerData(NewPersistenceDataEventArgs eventArgs, int[] sourceData, int sourceDataOffset, int frequencyBins, double span)
            {
                m_SourceData = sourceData;
                m_SourceDataOffset = sourceDataOffset;
                m_FrequencyBins = frequencyBins;
                m_Span = span;
                m_EventArgs = eventArgs;
            }

            public int FrequencyBins
            {
                get { return m_FrequencyBins; }
            }

            public NewPersistenceDataEventArgs EventArgs
            {
                get { return m_EventArgs; }
            }

            public double Span
            {
                get { return m_Span; }
            }

            public int[] SourceData
            {
                get { return m_SourceData; }
            }

            public int SourceDataOffset
            {
                get { return m_SourceDataOffset; }
            }
        }

        /// <summary>
        /// Everything needed to draw a spectrum for the selected detector.
        /// </summary>
        public class SpectrumDrawerData
        {
            double m_Span;
            double[] m_SourceData;
            int m_SourceDataOffset;
            int m_FrequencyBins;
            NewSpectrumDataEventArgs m_EventArgs;

            /// <summary>
            /// Picks the trace and offset that match the detector mode; for a mode not listed in
            /// the switch, m_SourceData stays null and the offset stays 0.
            /// </summary>
            public SpectrumDrawerData(NewSpectrumDataEventArgs eventArgs, DetectorMode detectorMode)
            {
                switch (detectorMode)
                {
                    case DetectorMode.Sample:
                        m_SourceData = eventArgs.SampleDetectorTrace;
                        m_SourceDataOffset = eventArgs.SampleDetectorOffset;
                        break;
                    case DetectorMode.Peak:
                        m_SourceData = eventArgs.PeakDetectorTrace;
                        m_SourceDataOffset = eventArgs.PeakDetectorOffset;
                        break;
                    case DetectorMode.Pit:
                        m_SourceData = eventArgs.PitDetectorTrace;
                        m_SourceDataOffset = eventArgs.PitDetectorOffset;
                        break;
                    case DetectorMode.Average:
                        m_SourceData = eventArgs.AverageDetectorTrace;
                        m_SourceDataOffset = eventArgs.AverageDetectorOffset;
                        break;
                }

                m_Span = eventArgs.Span;
                m_FrequencyBins = eventArgs.FrequencyBins;
                m_EventArgs = eventArgs;
            }

            /// <summary>
            /// Caller-supplied trace, offset, bin count and span; the event arguments are kept
            /// alongside them.
            /// </summary>
            public SpectrumDrawerData(NewSpectrumDataEventArgs eventArgs, double[] sourceData, int sourceDataOffset, int frequencyBins, double span)
            {
                m_SourceData = sourceData;
                m_SourceDataOffset = sourceDataOffset;
                m_FrequencyBins = frequencyBins;
                m_Span = span;
                m_EventArgs = eventArgs;
            }

            public int FrequencyBins
            {
                get { return m_FrequencyBins; }
            }

            public NewSpectrumDataEventArgs EventArgs
            {
                get { return m_EventArgs; }
            }

            public double Span
            {
                get { return m_Span; }
            }

            public double[] SourceData
            {
                get { return m_SourceData; }
            }

            public int SourceDataOffset
            {
                get { return m_SourceDataOffset; }
            }
        }

        /// <summary>
        /// Everything needed to draw a spectrogram display.
        /// </summary>
        public class SpectrogramDrawerData
        {
            NewSpectrogramDataEventArgs m_EventArgs;

            int m_FrequencyBins;
            /// <summary>
            /// Holds NumberOfScanLines rows of FrequencyBins values each, stored back to back from
            /// m_SpectrogramDataOffset; PlotSpectrogram reads row i at offset + FrequencyBins × i.
            /// </summary>
            double[] m_SpectrogramData;
            int m_SpectrogramDataOffset;

            public SpectrogramDrawerData(NewSpectrogramDataEventArgs eventArgs)
            {
                m_EventArgs = eventArgs;
                m_FrequencyBins = eventArgs.FrequencyBins;
                m_SpectrogramData = eventArgs.SpectrogramData;
                m_SpectrogramDataOffset = eventArgs.SpectrogramDataOffset;
            }

            public SpectrogramDrawerData(NewSpectrogramDataEventArgs eventArgs, double[] sourceData, int sourceDataOffset, int frequencyBins)
            {
                m_EventArgs = eventArgs;
                m_FrequencyBins = frequencyBins;
                m_SpectrogramData = sourceData;
                m_SpectrogramDataOffset = sourceDataOffset;
            }

            public NewSpectrogramDataEventArgs EventArgs
            {
                get { return m_EventArgs; }
            }

            public int FrequencyBins
            {
                get { return m_FrequencyBins; }
            }

            public double[] SpectrogramData
            {
                get { return m_SpectrogramData; }
            }

            public int SpectrogramDataOffset
            {
                get { return m_SpectrogramDataOffset; }
            }
        }

        /// <summary>
        /// Everything needed to draw a real time power vs. time display.
        /// </summary>
        public class RealTimePowerVsTimeDrawerData
        {
            /// <summary>
            /// Only wraps the event arguments; PlotRealTimePowerVsTime reads everything from them.
            /// </summary>
            NewRealTimePowerVsTimeDataEventArgs m_EventArgs;

            public RealTimePowerVsTimeDrawerData(NewRealTimePowerVsTimeDataEventArgs eventArgs)
            {
                m_EventArgs = eventArgs;
            }

            public NewRealTimePowerVsTimeDataEventArgs EventArgs
            {
                get { return m_EventArgs; }
            }
        }

        /// <summary>
        /// Everything needed to draw a power vs. time display.
        /// </summary>
        public class NewPowergramDrawerData
        {
            /// <summary>
            /// Only wraps the event arguments; PlotPowergram reads data, durations and slice times
            /// from them.
            /// </summary>
            NewPowerVsTimeDataEventArgs m_EventArgs;

            public NewPowergramDrawerData(NewPowerVsTimeDataEventArgs eventArgs)
            {
                m_EventArgs = eventArgs;
            }

            public NewPowerVsTimeDataEventArgs EventArgs
            {
                get { return m_EventArgs; }
            }
        }

        /// <summary>
        /// Added to the span-relative frequencies to get absolute axis values, e.g. span 10 MHz
        /// around 1 GHz gives an axis from 995 to 1005 MHz.
        /// </summary>
        double m_CenterFrequency = 0;

        /// <summary>
        /// The center frequency of the frequency band.
        /// </summary>
        public double CenterFrequency
        {
            get { return m_CenterFrequency; }
            set { m_CenterFrequency = value; }
        }

        /// <summary>
        /// Top of the log amplitude axis, and the reference level for the linear-mode top in volts.
        /// </summary>
        double m_AmplitudeOffset = 0;

        /// <summary>
        /// Amplitude Offset, dB
        /// </summary>
        public double AmplitudeOffset
        {
            get { return m_AmplitudeOffset; }
            set { m_AmplitudeOffset = value; }
        }

        /// <summary>
        /// Ten divisions are assumed: the axis bottom is AmplitudeOffset − 10 × AmplitudeScale,
        /// e.g. offset 0 and scale 10 give −100 to 0 dBm.
        /// </summary>
        double m_AmplitudeScale;

        /// <summary>
        /// The amplitude range, dB per division.
        /// </summary>
        public double AmplitudeScale
        {
            get { return m_AmplitudeScale; }
            set { m_AmplitudeScale = value; }
        }

        /// <summary>
        /// PlotHistogram uses this control without a null check, and PlotSpectrum does too when the
        /// white trace is being updated, so it must be set before those calls.
        /// </summary>
        PhysicsDrawEngineCtl m_PersistenceDisplay = null;

        /// <summary>
        /// Persistence Display.
        /// </summary>
        public PhysicsDrawEngineCtl PersistenceDisplay
        {
            get { return m_PersistenceDisplay; }
            set { m_PersistenceDisplay = value; }
        }

        /// <summary>
        /// Shares screen space with the persistence display; the Plot methods move one in front of
        /// the other in z-order.
        /// </summary>
        PhysicsDrawEngineCtl m_WhiteTraceDisplay = null;

        /// <summary>
        /// White trace display.
        /// </summary>
        public PhysicsDrawEngineCtl WhiteTraceDisplay
        {
            get { return m_WhiteTraceDisplay; }
            set { m_WhiteTraceDisplay = value; }
        }

        PhysicsDrawEngineCtl m_SpectrumDisplay = null;

        /// <summary>
        /// Spectrum display.
        /// </summary>
        public PhysicsDrawEngineCtl SpectrumDisplay
        {
            get { return m_SpectrumDisplay; }
            set { m_SpectrumDisplay = value; }
        }

        /// <summary>
        /// PlotSpectrogram returns at once when this is null, without touching the over-range label
        /// either.
        /// </summary>
        SpectrogramControl m_SpectrogramDisplay = null;

        /// <summary>
        /// Spectrogram display.
        /// </summary>
        public SpectrogramControl SpectrogramDisplay
        {
            get { return m_SpectrogramDisplay; }
            set { m_SpectrogramDisplay = value; }
        }

        PhysicsDrawEngineCtl m_SpectrogramLineDisplay = null;

        /// <summary>
        /// Spectrogram line display.
        /// </summary>
        public PhysicsDrawEngineCtl SpectrogramLineDisplay
        {
            get { return m_SpectrogramLineDisplay; }
            set { m_SpectrogramLineDisplay = value; }
        }

        /// <summary>
        /// PlotRealTimePowerVsTime returns when this is null, but PlotPowergram uses it unchecked.
        /// </summary>
        PhysicsDrawEngineCtl m_RealTimePowerVsTimeDisplay = null;

        /// <summary>
        /// Real time power vs. time display.
        /// </summary>
        public PhysicsDrawEngineCtl RealTimePowerVsTimeDisplay
        {
            get { return m_RealTimePowerVsTimeDisplay; }
            set { m_RealTimePowerVsTimeDisplay = value; }
        }

        /// <summary>
        /// PlotPowergram uses this unchecked, so it must be set before power vs. time frames
        /// arrive.
        /// </summary>
        SpectrogramControl m_PowergramDisplay = null;

        /// <summary>
        /// Power vs. time display.
        /// </summary>
        public SpectrogramControl PowergramDisplay
        {
            get { return m_PowergramDisplay; }
            set { m_PowergramDisplay = value; }
        }

        Label m_SpectrogramMarkerTime;

        /// <summary>
        /// Label to write date and time at marker.
        /// </summary>
        public Label SpectrogramMarkerTime
        {
            get { return m_SpectrogramMarkerTime; }
            set { m_SpectrogramMarkerTime = value; }
        }

        Label m_PowerVsTimeMarkerTime;

        /// <summary>
        /// Label to write date and time at marker.
        /// </summary>
        public Label PowerVsTimeMarkerTime
        {
            get { return m_PowerVsTimeMarkerTime; }
            set { m_PowerVsTimeMarkerTime = value; }
        }

        /// <summary>
        /// Used only for the linear-mode conversion from dBm to volts in PlotHistogram.
        /// </summary>
        double m_InputImpedance;

        /// <summary>
        /// Instrument's input impedance.
        /// </summary>
        public double InputImpendance
        {
            get { return m_InputImpedance; }
            set { m_InputImpedance = value; }
        }

        /// <summary>
        /// Set only by PlotHistogram, from the frame's HistogramLinearMagnitudeMode flag.
        /// </summary>
        bool m_LinearMode = false;

        /// <summary>
        /// Is the display currently showing volts vs. frequency?
        /// </summary>
        public bool LinearMode
        {
            get { return m_LinearMode; }
        }

        /// <summary>
        /// When true, PlotHistogram scales the white trace display and PlotSpectrum draws on it and
        /// brings it in front.
        /// </summary>
        bool m_UpdateWhiteTrace = false;

        /// <summary>
        /// Should the white trace display be updated?
        /// </summary>
        public bool UpdateWhiteTrace
        {
            get { return m_UpdateWhiteTrace; }
            set { m_UpdateWhiteTrace = value; }
        }

        Label m_FifoOverflow;

        /// <summary>
        /// Label to show when Fifo overflows.
        /// </summary>
        public Label FifoOverflow
        {
            get { return m_FifoOverflow; }
            set { m_FifoOverflow = value; }
        }

        Label m_FFTMemoryReadOverflow;

        /// <summary>
        /// Label to show when FFT memory read overflows.
        /// </summary>
        public Label FFTMemoryReadOverflow
        {
            get { return m_FFTMemoryReadOverflow; }
            set { m_FFTMemoryReadOverflow = value; }
        }

        Label m_AdcOverRange;

        /// <summary>
        /// Label to show when signal is higher than input can handle.
        /// </summary>
        public Label AdcOverRange
        {
            get { return m_AdcOverRange; }
            set { m_AdcOverRange = value; }
        }

        CheckBox m_StoreNoise;

        /// <summary>
        /// CheckBox to use to store noise floor.
        /// </summary>
        public CheckBox StoreNoise
        {
            get { return m_StoreNoise; }
            set { m_StoreNoise = value; }
        }

        CheckBox m_SubtractNoise;

        /// <summary>
        /// CheckBox to use to subtract noise floor.
        /// </summary>
        public CheckBox SubtractNoise
        {
            get { return m_SubtractNoise; }
            set { m_SubtractNoise = value; }
        }

        /// <summary>
        /// Noise floor snapshot. It is overwritten with each frame while StoreNoise is checked and
        /// reallocated only when the grid size changes, and it persists after the box is cleared.
        /// </summary>
        int[] m_NoiseHistogram;

        /// <summary>
        /// Write-only; only the time of day is shown, and the date part of the value is dropped.
        /// </summary>
        public DateTime SetSpectrogramMarkerTime
        {
            set 
            {
                if (m_SpectrogramMarkerTime != null)
                {
                    m_SpectrogramMarkerTime.Text = "Time at Marker: " + value.TimeOfDay.ToString();
                }
            }
        }

        public DateTime SetPowergramMarkerTime
        {
            set
            {
                if (m_PowerVsTimeMarkerTime != null)
                {
                    m_PowerVsTimeMarkerTime.Text = "Time at Marker: " + value.TimeOfDay.ToString();
                }
            }
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public RealTimeSADrawer()
        {
        }

        /// <summary>
        /// Set up and draw the persistence display.
        /// </summary>
        /// <param name="eventData"></param>
        public void PlotHistogram(HistogramDrawerData eventData)
        {
            // Both arrays hold two zeros; they form the two-point data set passed to DataXYSet
            // below, while the counts themselves go to the map.
            double[] unityArray = new double[2];
            double[] zeroArray = new double[2];

            // Number of cells in the grid, e.g. 1024 frequency bins × 256 amplitude bins = 262144
            // counts.
            int sumCount = eventData.FrequencyBins * eventData.EventArgs.AmplitudeBins;

            double minXScale = -eventData.Span / 2 + CenterFrequency;
            double maxXScale = eventData.Span / 2 + CenterFrequency;
            double maxYScale = AmplitudeOffset;
            double minYScale = AmplitudeOffset - AmplitudeScale * 10;

            if (StoreNoise != null)
            {
                if (StoreNoise.Checked)
                {
                    // A buffer is reused while the grid size stays the same; a new one is made
                    // when there is none or the bin counts changed.
                    if (m_NoiseHistogram == null || m_NoiseHistogram.Length != sumCount)
                    {
                        m_NoiseHistogram = new int[eventData.FrequencyBins * eventData.EventArgs.AmplitudeBins];
                    }

                    // Requires SourceData to hold at least SourceDataOffset + sumCount entries.
                    Array.Copy(eventData.SourceData, eventData.SourceDataOffset, m_NoiseHistogram, 0, sumCount);
                }
            }

            if (SubtractNoise != null)
            {
                // Only a floor stored on this frame's bin grid is subtracted.
                if (SubtractNoise.Checked && m_NoiseHistogram != null && m_NoiseHistogram.Length == sumCount)
                {
                    // Subtracts cell by cell in the source array and clamps at zero, e.g. a count
                    // of 5 with a stored floor of 8 becomes 0.
                    for (int i = 0; i < sumCount; i++)
                    {
                        eventData.SourceData[i + eventData.SourceDataOffset] -= m_NoiseHistogram[i];
                        if (eventData.SourceData[i + eventData.SourceDataOffset] < 0)
                        {
                            eventData.SourceData[i + eventData.SourceDataOffset] = 0;
                        }
                    }
                }
            }

            m_LinearMode = eventData.EventArgs.HistogramLinearMagnitudeMode;
            if (m_LinearMode)
            {
                // This is the RMS voltage of 0 dBm (1 mW) across the input impedance, √(0.001 ×
                // Z); for 50 ohms it is about 0.2236 V.
                double scaleFactor = Math.Pow(10, (30+10*Math.Log10(InputImpendance))/20)*0.001;
                minYScale = 0;
                // The top converts the reference level to volts, e.g. 10 dBm at 50 ohms gives
                // 3.162 × 0.2236 ≈ 0.707 V, and the bottom is 0 V.
                maxYScale = Math.Pow(10, AmplitudeOffset/20)*scaleFactor;

                m_PersistenceDisplay.CScale.YCoordinate = YCoordType.Volts;
                m_PersistenceDisplay.AnnYTitle = "Volts";
            }
            else
            {
                m_PersistenceDisplay.CScale.YCoordinate = YCoordType.DBM;
                m_PersistenceDisplay.AnnYTitle = "dBm";
            }

            Map map = m_PersistenceDisplay.CMap;
            // The count range runs from 1 up to the number of FFTs the frame reports accumulating.
            map.SumCountsSet(eventData.SourceData, eventData.SourceDataOffset, sumCount);
            map.SumCount = eventData.EventArgs.FFTCount;
            map.SumCountSize = new System.Drawing.Size(eventData.FrequencyBins, eventData.EventArgs.AmplitudeBins);
            map.SumScaleMax = eventData.EventArgs.FFTCount;
            map.SumScaleMin = 1;
            map.SumCountScale = new RectangleDouble(minXScale, maxYScale, maxXScale, minYScale);

            m_PersistenceDisplay.CScale.XDataMin = minXScale;
            m_PersistenceDisplay.CScale.XDataMax = maxXScale;
            m_PersistenceDisplay.CScale.XStyle = XAxisType.Fixed;

            m_PersistenceDisplay.CScale.YMax = maxYScale;
            m_PersistenceDisplay.CScale.YMin = minYScale;
            m_PersistenceDisplay.CScale.YStyle = YAxisType.Fixed;

            // One bin's width in frequency, e.g. 10 MHz / 1024 bins ≈ 9.77 kHz, starting at the
            // left edge of the axis.
            m_PersistenceDisplay.CData.XDelta = eventData.Span / eventData.FrequencyBins;
            m_PersistenceDisplay.CData.XFirst = minXScale;

            // When the white trace is being updated, it gets the same axes as the persistence
            // display so both line up. Otherwise the persistence display is moved to the front;
            // PlotSpectrum reverses this order when it draws the white trace.
            if (m_UpdateWhiteTrace && m_WhiteTraceDisplay != null)
            {
                m_WhiteTraceDisplay.CScale.XDataMin = minXScale;
                m_WhiteTraceDisplay.CScale.XDataMax = maxXScale;
                m_WhiteTraceDisplay.CScale.XStyle = XAxisType.Fixed;

                m_WhiteTraceDisplay.CScale.YMax = maxYScale;
                m_WhiteTraceDisplay.CScale.YMin = minYScale;
                m_WhiteTraceDisplay.CScale.YStyle = YAxisType.Fixed;

                m_WhiteTraceDisplay.CData.XDelta = eventData.Span / eventData.FrequencyBins;
                m_WhiteTraceDisplay.CData.XFirst = minXScale;
            }
            else
            {
                m_PersistenceDisplay.BringToFront();
                if (m_WhiteTraceDisplay != null)
                {
                    m_WhiteTraceDisplay.SendToBack();
                }
            }


            try
            {
                // Set to false on every histogram frame; PlotSpectrum sets it back to true when it
                // draws the white trace.
                map.AllowNewScan = false;

                m_PersistenceDisplay.CData.DataXYSet(unityArray, zeroArray, null, unityArray.Length, 0);
                m_PersistenceDisplay.Refresh();                
            }
            catch
            {
                // errors here occur when the control is disposed and everything else is not.
                // just ignore it.
            }

            // Each label is shown or hidden on every frame to match the frame's flag, so an
            // overflow indication lasts only as long as the flag does.
            if (m_FifoOverflow != null)
            {
                m_FifoOverflow.Visible = eventData.EventArgs.FFTFifoOverflow;
            }

            if (m_FFTMemoryReadOverflow != null)
            {
                m_FFTMemoryReadOverflow.Visible = eventData.EventArgs.FFTMemoryReadModeOverflow;
            }
        }

        /// <summary>
        /// Set up and draw the spectrum display.
        /// </summary>
        /// <param name="eventData"></param>
        public void PlotSpectrum(SpectrumDrawerData eventData)
        {
            // Builds x values relative to the center, starting at −Span/2; e.g. span 1000 with 4
            // bins gives −500, −250, 0, 250, so the last point stops one step short of +Span/2.
            double[] frequencies = new double[eventData.FrequencyBins];
            double[] amplitudes = new double[eventData.FrequencyBins];

            double freq = -eventData.Span / 2;
            double freqDelta = eventData.Span / eventData.FrequencyBins;

            double[] source = eventData.SourceData;
            int sourceIndex = eventData.SourceDataOffset;

            for (int i = 0; i < eventData.FrequencyBins; i++)
            {
                frequencies[i] = freq;
                // SourceData must be non-null and hold at least SourceDataOffset + FrequencyBins
                // values.
                amplitudes[i] = source[i + sourceIndex];
                freq = freq + freqDelta;
            }

            if (m_SpectrumDisplay != null)
            {
                // The spectrum display receives center-relative frequencies, unlike the white
                // trace below.
                m_SpectrumDisplay.CData.DataXYSet(frequencies, amplitudes, null, eventData.FrequencyBins, 0);
                m_SpectrumDisplay.Refresh();
            }

            // also graph the trace on the white trace display.
            if (m_UpdateWhiteTrace && m_WhiteTraceDisplay != null)
            {
                // Moves the white trace in front of the persistence map and shifts x to absolute
                // frequency, matching the minXScale axis that PlotHistogram set on this display.
                m_PersistenceDisplay.SendToBack();
                m_WhiteTraceDisplay.BringToFront();
                m_PersistenceDisplay.CMap.AllowNewScan = true;
                for (int i = 0; i < frequencies.Length; i++)
                {
                    frequencies[i] += CenterFrequency;
                }
                m_WhiteTraceDisplay.CData.DataXYSet(frequencies, amplitudes, null, eventData.FrequencyBins, 0);
                m_WhiteTraceDisplay.Refresh();
            }
        }

        /// <summary>
        /// Set up and draw the spectrogram.
        /// </summary>
        /// <param name="eventData"></param>

        public void PlotSpectrogram(SpectrogramDrawerData eventData)
        {
            // With no spectrogram control the frame is dropped entirely, including the over-range
            // flag.
            if (m_SpectrogramDisplay == null)
            {
                return;
            }

            if (m_AdcOverRange != null)
            {
                m_AdcOverRange.Visible = eventData.EventArgs.ADCOverRange;
            }
            // A frame with no new scan lines only updates the over-range label.
            if (eventData.EventArgs.NumberOfScanLines == 0)
            {
                return;
            }

            m_SpectrogramDisplay.FrequencyBins = (uint)eventData.FrequencyBins;

            if (m_SpectrogramLineDisplay != null)
            {
                // The line display shows only the first scan line of the frame, taken at the data
                // offset.
                m_SpectrogramLineDisplay.CData.DataSet(eventData.SpectrogramData, false, false, eventData.FrequencyBins, eventData.SpectrogramDataOffset);
                m_SpectrogramLineDisplay.Refresh();
            }

            // Drawing is held off while lines are added and turned back on after the marker is
            // placed.
            m_SpectrogramDisplay.UpdateDisplay = false;

            // Scrolls just enough to fit the batch. E.g. ScanLines 100, CurrentDrawLine 95 and 10
            // new lines: freeLines = 100 − 95 − 1 = 4, so 6 lines scroll. The condition makes the
            // unsigned difference at least 1.
            if (m_SpectrogramDisplay.CurrentDrawLine + eventData.EventArgs.NumberOfScanLines >= m_SpectrogramDisplay.ScanLines)
            {
                uint freeLines = m_SpectrogramDisplay.ScanLines - m_SpectrogramDisplay.CurrentDrawLine - 1;
                m_SpectrogramDisplay.ScrollLines((uint)eventData.EventArgs.NumberOfScanLines - freeLines);
            }
 
            for (int i = 0; i < eventData.EventArgs.NumberOfScanLines; i++)
            {
                // Scan line i starts FrequencyBins × i values past the frame's offset.
                m_SpectrogramDisplay.AddScan(eventData.SpectrogramData, (eventData.SpectrogramDataOffset+eventData.FrequencyBins*i), eventData.FrequencyBins);
            }

            m_SpectrogramDisplay.ShowMarker = true;
            // The marker follows the newest line, and the label below shows the time of the last
            // slice in this frame.
            m_SpectrogramDisplay.MarkerLine = m_SpectrogramDisplay.CurrentDrawLine;
            m_SpectrogramDisplay.UpdateDisplay = true;

            if (m_SpectrogramMarkerTime != null)
            {
                // SliceTimes entries are passed to the DateTime(long) constructor, so they must be
                // tick counts.
                DateTime sweepTime = new DateTime(eventData.EventArgs.SliceTimes[eventData.EventArgs.SliceTimeOffset + eventData.EventArgs.NumberOfScanLines - 1]);


                m_SpectrogramMarkerTime.Text = "Time at Marker: " + sweepTime.TimeOfDay.ToString();
            }
        }

        /// <summary>
        /// Requires both RealTimePowerVsTimeDisplay and PowergramDisplay to be set. Each scan line
        /// is taken as 1024 points, whereas PlotRealTimePowerVsTime uses ScanLength.
        /// </summary>
        public void PlotPowergram(NewPowergramDrawerData eventData)
        {
            if (m_AdcOverRange != null)
            {
                m_AdcOverRange.Visible = eventData.EventArgs.ADCOverRange;
            }
            // As for the spectrogram, a frame with no new scan lines leaves the displays untouched.
            if (eventData.EventArgs.NumberOfScanLines == 0)
            {
                return;
            }

            // Shows the first scan line of the frame. The x spacing is the first scan's duration
            // over ScanLength, e.g. 0.001 s / 1024 ≈ 0.98 µs.
            m_RealTimePowerVsTimeDisplay.CData.DataSet(eventData.EventArgs.PvTData, false, false, 1024, eventData.EventArgs.PvTDataOffset);
            m_RealTimePowerVsTimeDisplay.CData.XDelta = eventData.EventArgs.ScanDurations[eventData.EventArgs.ScanDurationsOffset] / eventData.EventArgs.ScanLength;
            m_RealTimePowerVsTimeDisplay.SclXDataMax = eventData.EventArgs.ScanDurations[eventData.EventArgs.ScanDurationsOffset];
            m_RealTimePowerVsTimeDisplay.SclXDataMin = 0;
            m_RealTimePowerVsTimeDisplay.SclXStyle = PhysicsDrawEngineCtl.PhysicsXAxisType.Fixed;
            m_RealTimePowerVsTimeDisplay.Refresh();

            // The powergram colour range follows the line display's current Y axis; each limit is
            // copied only when it differs.
            if (m_RealTimePowerVsTimeDisplay.CScale.YMax != m_PowergramDisplay.MaxValue)
            {
                m_PowergramDisplay.MaxValue = m_RealTimePowerVsTimeDisplay.CScale.YMax;
            }
            if (m_RealTimePowerVsTimeDisplay.CScale.YMin != m_PowergramDisplay.MinValue)
            {
                m_PowergramDisplay.MinValue = m_RealTimePowerVsTimeDisplay.CScale.YMin;
            }

            m_PowergramDisplay.UpdateDisplay = false;

            // Same fitting as in PlotSpectrogram: scroll by the new line count minus the lines
            // still free.
            if (m_PowergramDisplay.CurrentDrawLine + eventData.EventArgs.NumberOfScanLines >= m_PowergramDisplay.ScanLines)
            {
                uint freeLines = m_PowergramDisplay.ScanLines - m_PowergramDisplay.CurrentDrawLine - 1;
                m_PowergramDisplay.ScrollLines((uint)eventData.EventArgs.NumberOfScanLines - freeLines);
            }
 
            for (int i = 0; i < eventData.EventArgs.NumberOfScanLines; i++)
            {
                // Scan line i starts 1024 × i values past the frame's PvT offset.
                m_PowergramDisplay.AddScan(eventData.EventArgs.PvTData, (eventData.EventArgs.PvTDataOffset+1024*i), 1024);
            }

            m_PowergramDisplay.ShowMarker = true;
            m_PowergramDisplay.MarkerLine = m_PowergramDisplay.CurrentDrawLine;
            m_PowergramDisplay.UpdateDisplay = true;

            if (m_PowerVsTimeMarkerTime != null)
            {
                // The marker label shows the time of the last slice in the frame; the entries are
                // ticks, as in PlotSpectrogram.
                DateTime sweepTime = new DateTime(eventData.EventArgs.SliceTimes[eventData.EventArgs.SliceTimeOffset + eventData.EventArgs.NumberOfScanLines - 1]);

                m_PowerVsTimeMarkerTime.Text = "Time at Marker: " + sweepTime.TimeOfDay.ToString();
            }
        }

        /// <summary>
        /// Draws a single power vs. time scan with ScanLength points. The x axis is fixed from 0 to
        /// ScanDuration, with spacing ScanDuration / ScanLength, e.g. 0.002 s over 2048 points ≈
        /// 0.98 µs.
        /// </summary>
        public void PlotRealTimePowerVsTime(RealTimePowerVsTimeDrawerData eventData)
        {
            if (m_RealTimePowerVsTimeDisplay == null)
            {
                return;
            }

            if (m_AdcOverRange != null)
            {
                m_AdcOverRange.Visible = eventData.EventArgs.ADCOverRange;
            }

            m_RealTimePowerVsTimeDisplay.CData.DataSet(eventData.EventArgs.PvTData, false, false, eventData.EventArgs.ScanLength, eventData.EventArgs.PvTDataOffset);
            m_RealTimePowerVsTimeDisplay.CData.XDelta = eventData.EventArgs.ScanDuration / eventData.EventArgs.ScanLength;
            m_RealTimePowerVsTimeDisplay.SclXDataMax = eventData.EventArgs.ScanDuration;
            m_RealTimePowerVsTimeDisplay.SclXDataMin = 0;
            m_RealTimePowerVsTimeDisplay.SclXStyle = PhysicsDrawEngineCtl.PhysicsXAxisType.Fixed;
            m_RealTimePowerVsTimeDisplay.Refresh();
        }
    }
}
