/*
 * Lays out a grid of live spectrum-analysis views (persistence with a white-trace overlay,
 * spectrum, power vs time, IQ, spectrogram and powergram) and keeps their contents and layout
 * current. The constructor hands every draw control to one RealTimeSADrawer and builds a 900-slice
 * playback buffer, which a data marshaller and a CapturePlaybackQueue share. Live results arrive
 * through the NewData overloads: each moves itself onto the UI thread, plots the data, and for
 * spectrogram and powergram data writes the next scan window back into the event args. After a
 * request finishes, RequestCompleted queues a capture search, and PlaybackComplete sends each
 * completed playback to a UI update by matching its RequestID. Scrolling, the mouse wheel and
 * scan-expose events queue playback of stored slices, using channel 0 for the spectrogram and
 * channel 1 for the powergram.
 */
using Agilent.SA.Graph.DrawEngine;
using Agilent.SAPhysics.CapturePlayback;
using Agilent.SAPhysics.DataMarshalling;
using Agilent.SAPhysics.RealTimeSA;
using Agilent.SAPhysics;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Agilent.Physics;
using Agilent.SAPhysics.Traces;

namespace windowsTest
{
    /// <summary>
    /// A user control that owns the display controls, the playback requests and the state that
    /// links live scan numbers to the stored-capture scrollbars.
    /// </summary>
    public class frmRealTimeSAQuadDisplayControl : UserControl
    {
        /// <summary>
        /// Wires up the display chain in order: designer controls first, then the persistence
        /// colour map, the overlaid white-trace control, the drawer, the playback buffers and the
        /// playback requests. The queue built last needs the client buffer, the marshaller and the
        /// slice buffer, so those must exist before it.
        /// </summary>
        public frmRealTimeSAQuadDisplayControl(PhysicsRequestFactory requestFactoryIn)
        {
            m_requestFactory = requestFactoryIn;

            InitializeComponent();

            // Make display look like 8711
            Color[] userColors = new Color[256];
            // Sweeps the hue linearly from 270 down to almost 0 at full saturation and brightness.
            // Index 0 gets hue 270 (blue-violet), index 128 gets 135, and index 255 gets about
            // 1.05 (red), so higher map indices draw toward red.
            for (int i = 0; i < 256; ++i)
            {
                userColors[i] = HsbToRgb(270.0 * (1.0 - i / 256.0), 1.0, 1.0);
            }
            // The map is an object returned by the persistence control, so these settings act on
            // that control. ColorCount is 256 to match the length of the userColors array set at
            // the end.
            Map map = this.PersistenceDrawEngine.CMap;
            map.Appearance = MapType.WaterFall3D;
            map.ColorType = MapColorType.User;
            map.ColorCount = 256;
            map.IsSumContinuous = true;
            map.SumDataBytes = 4;
            map.Enhance = 50;
            map.IsSumScaleAuto = false;
            map.UserColors = userColors;

            // Create a display for rendering and displaying result data
            m_RTSADrawer = new RealTimeSADrawer();

            // Persistence white trace panning and zooming
            m_WhiteTraceDisplay = new PhysicsDrawEngineCtl();
            // White sets the overlay trace apart from the coloured persistence map drawn above it.
            m_WhiteTraceDisplay.DrawColor = Color.White;

            // The overlay shares PersistencePanel with PersistenceDrawEngine, so both move and
            // hide with that panel in every layout that SetDisplay applies.
            PersistencePanel.Controls.Add(m_WhiteTraceDisplay);

            // Make white trace control the same as the persistence control, which actually draws the data.
            m_WhiteTraceDisplay.Size = PersistenceDrawEngine.Size;
            m_WhiteTraceDisplay.Visible = true;
            m_WhiteTraceDisplay.Location = this.PersistenceDrawEngine.Location;
            m_WhiteTraceDisplay.Size = this.PersistenceDrawEngine.Size;
            m_WhiteTraceDisplay.GridXTicks = this.PersistenceDrawEngine.GridXTicks;
            m_WhiteTraceDisplay.GridYTicks = this.PersistenceDrawEngine.GridYTicks;
            m_WhiteTraceDisplay.GridXLineType = this.PersistenceDrawEngine.GridXLineType;
            m_WhiteTraceDisplay.GridYLineType = this.PersistenceDrawEngine.GridYLineType;
            // The z-order matters. The overlay sits behind while the persistence control sits in
            // front, and CtlBelow then ties the two together for zoom and pan.
            m_WhiteTraceDisplay.SendToBack();
            m_WhiteTraceDisplay.CtlBelow = this.PersistenceDrawEngine.DrawEngine;   // synchronize zoom and pan
            this.PersistenceDrawEngine.BringToFront();
            m_WhiteTraceDisplay.CData.IsDrawOnDataSet = true;                       // required, as we will not NewScan data to
                                                                                    // the persistence control, but it needs to display
                                                                                    // the white trace control's drawn data.
            m_WhiteTraceDisplay.AnnXTitle = PersistenceDrawEngine.AnnXTitle;
            m_WhiteTraceDisplay.AnnYTitle = PersistenceDrawEngine.AnnYTitle;
            // Fill docking overrides the Location and Size copied above, so after this the overlay
            // follows the panel's size.
            m_WhiteTraceDisplay.Dock = DockStyle.Fill;

            // The drawer reaches the screen only through these references.
            // RealTimeSpectrumDrawEngine serves as both the spectrum display and the spectrogram
            // line display, so playback updates and live spectrum data draw into the same control.
            m_RTSADrawer.PersistenceDisplay = PersistenceDrawEngine;
            m_RTSADrawer.WhiteTraceDisplay = m_WhiteTraceDisplay;
            m_RTSADrawer.SpectrumDisplay = RealTimeSpectrumDrawEngine;
            m_RTSADrawer.SpectrogramDisplay = Spectrogram;
            m_RTSADrawer.SpectrogramLineDisplay = RealTimeSpectrumDrawEngine;
            m_RTSADrawer.PowergramDisplay = Powergram;
            m_RTSADrawer.SpectrogramMarkerTime = SpectrogramMarkerTime;
            m_RTSADrawer.PowerVsTimeMarkerTime = PowergramMarkerTime;

            // Display overflow flags
            FifoOverflow.Visible = false;
            // Both overflow labels start hidden. The drawer receives the labels themselves, not
            // copies of any state.
            FFTMemoryReadModeOverflow.Visible = false;
            m_RTSADrawer.FifoOverflow = this.FifoOverflow;
            m_RTSADrawer.FFTMemoryReadOverflow = this.FFTMemoryReadModeOverflow;

            // The buffers hold 900 slices of 1024 values each (921,600 doubles), and 1024 matches
            // the FrequencyBins set on both spectrogram controls. The time and duration arrays
            // hold one entry per slice. NumSlices and the ClientSideBuffer capacity repeat the
            // figure 900, so all five sizes must change together.
            m_PlaybackBuffer = new double[900 * 1024];
            m_PlaybackTimes = new ulong[900];
            m_PlaybackDurations = new double[900];
            m_SpectrogramPlaybackBuffer = new SpectrogramPlaybackBuffer();
            m_SpectrogramPlaybackBuffer.SliceData = m_PlaybackBuffer;
            m_SpectrogramPlaybackBuffer.SliceTimes = m_PlaybackTimes;
            m_SpectrogramPlaybackBuffer.SliceDurations = m_PlaybackDurations;
            m_SpectrogramPlaybackBuffer.NumSlices = 900;

            // The marshaller knows the slice buffer only through this client buffer. The playback
            // UI handlers later reach it again through GetBuffer(0).ClientBuffer.
            m_ClientBuffer = new ClientSideBuffer(m_SpectrogramPlaybackBuffer, 900);
            m_DataMarshaller = new DataMarshallingObject();
            m_DataMarshaller.AddBuffer(m_ClientBuffer);

            // The handler is kept in a field, and the spectrogram and the powergram share it.
            // ExposeScan tells them apart by sender.
            m_ExposeScan = new SpectrogramControl.ExposeScanEventHandler(ExposeScan);
            Spectrogram.ExposeScan += m_ExposeScan;
            // Both spectrogram controls share one wheel handler, which picks the channel and
            // scrollbar by comparing the sender with Spectrogram.
            Spectrogram.MouseWheel += SpectrogramMouseWheel;
            Spectrogram.ShowMarker = false;
            this.Powergram.MouseWheel += SpectrogramMouseWheel;
            Powergram.ExposeScan += m_ExposeScan;

            // Each of the three playback requests gets its own fresh RequestID, because
            // PlaybackComplete tells completions apart only by that ID. The handler instances are
            // kept in fields so that Dispose can remove the same instances.
            m_UpdateSpectrogramPlayback = (CapturePlaybackRequest)m_requestFactory.ConstructRequest("CapturePlayback");
            m_UpdateSpectrogramPlayback.RequestID = Guid.NewGuid();
            m_PlaybackComplete = EventShim.Create(new CompleteEventHandler(PlaybackComplete));
            m_UpdateSpectrogramPlayback.Complete += m_PlaybackComplete;

            // This request gets no Complete handler here. Its completions are handled by the
            // ExposeScanHandler that ExposeScan creates around it.
            m_ExposeScanPlayback = (CapturePlaybackRequest)m_requestFactory.ConstructRequest("CapturePlayback");
            m_ExposeScanPlayback.RequestID = Guid.NewGuid();

            m_FindCapture = (CapturePlaybackRequest)m_requestFactory.ConstructRequest("CapturePlayback");
            m_FindCapture.RequestID = Guid.NewGuid();
            // The find request shares the PlaybackComplete callback with the update request,
            // through a separate EventShim instance.
            m_FindHandler = EventShim.Create(new CompleteEventHandler(PlaybackComplete));
            m_FindCapture.Complete += m_FindHandler;

            // Every playback request in this control goes through this one queue, which works
            // against the same client buffer, marshaller and slice buffer built above.
            m_PlaybackQueue = new CapturePlaybackQueue(m_ClientBuffer, m_DataMarshaller, m_SpectrogramPlaybackBuffer);
        }

        /// <summary>
        /// The setter forwards the handle to the playback queue, and the getter returns the cached
        /// copy.
        /// </summary>
        public Guid CaptureResourceHandle
        {
            get
            {
                return m_CaptureResourceHandle;
            }
            set
            {
                m_CaptureResourceHandle = value;
                m_PlaybackQueue.CaptureResourceHandle = m_CaptureResourceHandle;
            }
        }

        /// <summary>
        /// As with the handle, the value is cached here and forwarded to the playback queue when
        /// set.
        /// </summary>
        public Guid CaptureID
        {
            get
            {
                return m_CaptureID;
            }
            set
            {
                m_CaptureID = value;
                m_PlaybackQueue.CaptureID = m_CaptureID;
            }
        }

        /// <summary>
        /// Holds the acquisition-point count for channel 0 from the latest capture search. It stays
        /// 0 until UpdateCaptureInfo has run with channel 0 enabled.
        /// </summary>
        public uint TotalSpectrogramSlices
        {
            get
            {
                return m_TotalSpectrogramSlices;
            }
        }

        /// <summary>
        /// Holds the acquisition-point count for channel 1 from the latest capture search. It stays
        /// 0 until a search has reported channel 1.
        /// </summary>
        public uint TotalPvTSlices
        {
            get
            {
                return m_TotalPowerVsTimeSlices;
            }
        }

        /// <summary>
        /// The playback completion handlers are removed only when disposing and when components is
        /// not null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                m_UpdateSpectrogramPlayback.Complete -= m_PlaybackComplete;
                m_FindCapture.Complete -= m_FindHandler;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Hue is in the range [0, 360).
        // Saturation is in the range [0.0, 1.0].
        // Brightness is in the range [0.0, 1.0].
        private Color HsbToRgb(double hue, double saturation, double brightness)
        {
            int i;
            // DivRem splits floor(hue/60) into a multiple of 6 and a remainder i (0..5), so hue
            // 420 takes the same sextant as hue 60. A negative hue gives a negative remainder,
            // which no case below matches, so black is returned. Subtracting sextant*6 + i leaves
            // f as the fraction of the way through the current sextant.
            int sextant = Math.DivRem((int)Math.Floor(hue / 60.0), 6, out i);
            double f = hue / 60.0 - sextant * 6 - i;

            // Odd sextants run their ramp the other way, so that t stays continuous at each
            // sextant boundary.
            if ((i & 1) == 1)
            {
                f = 1.0 - f;
            }

            // Swaps the linear ramp for a tangent curve. The old f of 0 maps to 1 and 1 maps to 0,
            // but 0.5 maps to 1/3 rather than 0.5. For hue 270, i is 4 and f goes from 0.5 to 1/3,
            // so t = 170 and the colour is (170, 0, 255).
            f = Math.Tan((1.0 - f) * Math.PI / 3.0) / Math.Sqrt(3.0);

            // p is the lowest channel value, q the highest, and t the ramping one. With saturation
            // 1 and brightness 1, p is 0, q is 255, and t runs from 255 down to 0 as f rises.
            int p = (int)(255.0 * brightness * (1.0 - saturation));
            int q = (int)(255.0 * brightness);
            int t = (int)(255.0 * brightness * (1.0 - f * saturation));

            // Each sextant puts q, t and p in a different channel order. For example hue 0 gives
            // (255, 0, 0), and hue 60 (i = 1, f flipped to 1 and then curved to 0) gives (255,
            // 255, 0), which matches the end of sextant 0.
            switch (i)
            {
                case 0:
                    return Color.FromArgb(q, t, p);
                case 1:
                    return Color.FromArgb(t, q, p);
                case 2:
                    return Color.FromArgb(p, q, t);
                case 3:
                    return Color.FromArgb(p, t, q);
                case 4:
                    return Color.FromArgb(t, p, q);
                case 5:
                    return Color.FromArgb(q, p, t);
            }
            // Reached only when i lies outside 0..5, which happens for negative hues.
            return Color.FromArgb(0, 0, 0);
        }

        /// <summary>
        /// Gives the largest number of stored slices the scrollbars may reach back over: 10000, or
        /// 5000 when both Spectrogram and PowerVsTime are active. It reads the results last set by
        /// SetDisplay.
        /// </summary>
        private uint CurrentMaxSlices()
        {
            uint current = 10000;

            if ((m_CurrentlyActiveResults.HasFlag(ActiveResults.PowerVsTime)) &&
                (m_CurrentlyActiveResults.HasFlag(ActiveResults.Spectrogram)))
            {
                current = current / 2;
            }

            return current;
        }

        /// <summary>
        /// If called off the UI thread it re-runs itself through a blocking Invoke. It stores the
        /// active results, which CurrentMaxSlices and RequestCompleted read later, and then
        /// rebuilds the layout from the default grid.
        /// </summary>
        public void SetDisplay(ActiveResults activeResults)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SetDisplayDelegate(this.SetDisplay), new Object[] { activeResults });
                return;
            }

            m_CurrentlyActiveResults = activeResults;
            // Every layout case below starts from the default 3x2 grid set by ResetDisplay and
            // changes only what differs. A case that leaves a control alone keeps its default cell
            // and visibility.
            // Cells are moved with layout suspended: Mono's table layout throws on the overlapping
            // placements met on the way from one layout to the next.
            TableLayout.SuspendLayout();
            ResetDisplay();

            switch (activeResults)
            {
                // Persistence Only
                case ActiveResults.Persistence:
                // Persistence fills all three columns and both display rows. The info row below is
                // left alone.
                case ActiveResults.Persistence | ActiveResults.WhiteTrace:
                    PersistenceDrawEngine.Visible = true;
                    m_WhiteTraceDisplay.Visible = true;
                    IQDrawEngine.Visible = false;
                    SpectrogramTable.Visible = false;
                    RealTimeSpectrumDrawEngine.Visible = false;
                    PowerVsTimeDrawEngine.Visible = false;
                    PowergramTable.Visible = false;

                    TableLayout.SetColumnSpan(PersistencePanel, 3);
                    TableLayout.SetRowSpan(PersistencePanel, 2);
                    break;
                // Spectrum Only
                case ActiveResults.WhiteTrace:
                    PersistenceDrawEngine.Visible = false;
                    m_WhiteTraceDisplay.Visible = false;
                    IQDrawEngine.Visible = false;
                    SpectrogramTable.Visible = false;
                    RealTimeSpectrumDrawEngine.Visible = true;
                    PowerVsTimeDrawEngine.Visible = false;
                    PowergramTable.Visible = false;

                    TableLayout.SetColumn(PersistencePanel, 1);
                    TableLayout.SetColumn(RealTimeSpectrumDrawEngine, 0);
                    TableLayout.SetRow(RealTimeSpectrumDrawEngine, 0);
                    TableLayout.SetColumnSpan(RealTimeSpectrumDrawEngine, 3);
                    TableLayout.SetRowSpan(RealTimeSpectrumDrawEngine, 2);

                    break;
                // Spectrum and Spectrogram
                case ActiveResults.Spectrogram:
                case ActiveResults.Spectrogram | ActiveResults.WhiteTrace:
                    PersistenceDrawEngine.Visible = false;
                    m_WhiteTraceDisplay.Visible = false;
                    IQDrawEngine.Visible = false;
                    SpectrogramTable.Visible = true;
                    RealTimeSpectrumDrawEngine.Visible = true;
                    PowerVsTimeDrawEngine.Visible = false;
                    PowergramTable.Visible = false;

                    TableLayout.SetColumn(PersistencePanel, 1);
                    TableLayout.SetRow(PersistencePanel, 1);

                    TableLayout.SetColumn(RealTimeSpectrumDrawEngine, 0);
                    TableLayout.SetRow(RealTimeSpectrumDrawEngine, 0);
                    TableLayout.SetColumnSpan(RealTimeSpectrumDrawEngine, 3);
                    TableLayout.SetRowSpan(RealTimeSpectrumDrawEngine, 1);

                    TableLayout.SetColumn(SpectrogramTable, 0);
                    TableLayout.SetRow(SpectrogramTable, 1);
                    TableLayout.SetColumnSpan(SpectrogramTable, 3);
                    TableLayout.SetRowSpan(SpectrogramTable, 1);
                    break;
                // Power vs Time Only
                case ActiveResults.RealTimePowerVsTime:
                    PersistenceDrawEngine.Visible = false;
                    m_WhiteTraceDisplay.Visible = false;
                    IQDrawEngine.Visible = false;
                    SpectrogramTable.Visible = false;
                    RealTimeSpectrumDrawEngine.Visible = false;
                    PowerVsTimeDrawEngine.Visible = true;
                    PowergramTable.Visible = false;

                    TableLayout.SetColumn(PersistencePanel, 2);
                    TableLayout.SetColumn(PowerVsTimeDrawEngine, 0);

                    TableLayout.SetColumnSpan(PowerVsTimeDrawEngine, 3);
                    TableLayout.SetRowSpan(PowerVsTimeDrawEngine, 2);
                    break;
                // Power vs Time and Powergram
                case ActiveResults.PowerVsTime:
                case ActiveResults.PowerVsTime | ActiveResults.RealTimePowerVsTime:
                    PersistencePanel.Visible = false;
                    PersistenceDrawEngine.Visible = false;
                    m_WhiteTraceDisplay.Visible = false;
                    IQDrawEngine.Visible = false;
                    SpectrogramTable.Visible = false;
                    RealTimeSpectrumDrawEngine.Visible = false;
                    PowerVsTimeDrawEngine.Visible = true;
                    PowergramTable.Visible = true;

                    TableLayout.SetColumn(PersistencePanel, 2);
                    TableLayout.SetColumn(PowerVsTimeDrawEngine, 0);
                    TableLayout.SetRow(PowerVsTimeDrawEngine, 0);
                    TableLayout.SetColumnSpan(PowerVsTimeDrawEngine, 3);
                    TableLayout.SetRowSpan(PowerVsTimeDrawEngine, 1);
                    TableLayout.SetColumn(IQDrawEngine, 2);

                    TableLayout.SetColumn(PowergramTable, 0);
                    TableLayout.SetRow(PowergramTable, 1);
                    TableLayout.SetColumnSpan(PowergramTable, 3);
                    TableLayout.SetRowSpan(PowergramTable, 1);
                    break;
                // Collapse the first column
                case ActiveResults.Spectrogram | ActiveResults.PowerVsTime:
                case ActiveResults.WhiteTrace | ActiveResults.Spectrogram | ActiveResults.PowerVsTime | ActiveResults.RealTimePowerVsTime:
                    // ColumnStyles returns the style object itself, so changing its properties
                    // changes the live layout with no need to reassign it.
                    ColumnStyle columnStyle = this.TableLayout.ColumnStyles[0];
                    columnStyle.SizeType = SizeType.Absolute;
                    columnStyle.Width = 1;
                    this.PersistencePanel.Visible = false;
                    this.IQDrawEngine.Visible = false;
                    break;
            }
            // Any combination with no case of its own keeps the full default grid from
            // ResetDisplay, with every view visible, including IQ.
            TableLayout.ResumeLayout();
        }

        /// <summary>
        /// Sets up the default 3 by 2 grid: persistence, spectrum and power vs time on top, and IQ,
        /// spectrogram and powergram below, each in one cell and visible. InfoPanel is not touched,
        /// so it keeps its row-2 cell spanning three columns. When SetDisplay calls this, it is
        /// already on the UI thread, so the Invoke branch is skipped.
        /// </summary>
        public void ResetDisplay()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ResetDisplayDelegate(this.ResetDisplay), new Object[] { });
                return;
            }

            // Undoes the 1-pixel collapse applied by the combined SetDisplay cases.
            ColumnStyle columnStyle = this.TableLayout.ColumnStyles[0];
            columnStyle.SizeType = SizeType.Percent;
            columnStyle.Width = 33.333f;
            PersistenceDrawEngine.Visible = true;
            m_WhiteTraceDisplay.Visible = true;
            PersistencePanel.Visible = true;
            TableLayout.SetColumnSpan(PersistencePanel, 1);
            TableLayout.SetRowSpan(PersistencePanel, 1);
            TableLayout.SetColumn(PersistencePanel, 0);
            TableLayout.SetRow(PersistencePanel, 0);

            RealTimeSpectrumDrawEngine.Visible = true;
            TableLayout.SetColumn(RealTimeSpectrumDrawEngine, 1);
            TableLayout.SetRow(RealTimeSpectrumDrawEngine, 0);
            TableLayout.SetColumnSpan(RealTimeSpectrumDrawEngine, 1);
            TableLayout.SetRowSpan(RealTimeSpectrumDrawEngine, 1);

            PowerVsTimeDrawEngine.Visible = true;
            TableLayout.SetColumn(PowerVsTimeDrawEngine, 2);
            TableLayout.SetRow(PowerVsTimeDrawEngine, 0);
            TableLayout.SetColumnSpan(PowerVsTimeDrawEngine, 1);
            TableLayout.SetRowSpan(PowerVsTimeDrawEngine, 1);

            IQDrawEngine.Visible = true;
            TableLayout.SetColumn(IQDrawEngine, 0);
            TableLayout.SetRow(IQDrawEngine, 1);
            TableLayout.SetColumnSpan(IQDrawEngine, 1);
            TableLayout.SetRowSpan(IQDrawEngine, 1);

            SpectrogramTable.Visible = true;
            TableLayout.SetColumn(SpectrogramTable, 1);
            TableLayout.SetRow(SpectrogramTable, 1);
            TableLayout.SetColumnSpan(SpectrogramTable, 1);
            TableLayout.SetRowSpan(SpectrogramTable, 1);

            PowergramTable.Visible = true;
            TableLayout.SetColumn(PowergramTable, 2);
            TableLayout.SetRow(PowergramTable, 1);
            TableLayout.SetColumnSpan(PowergramTable, 1);
            TableLayout.SetRowSpan(PowergramTable, 1);
        }

        /// <summary>
        /// Copies the center frequency, amplitude offset and scale from the request into the
        /// drawer. The white trace updates only when the request's active results include
        /// WhiteTrace. This method does not marshal to the UI thread.
        /// </summary>
        public void SetScale(RealTimeSARequest request)
        {
            m_RTSADrawer.CenterFrequency = request.CenterFrequency;
            m_RTSADrawer.AmplitudeOffset = (double)request.AmplitudeOffset;
            m_RTSADrawer.AmplitudeScale = (double)request.AmplitudeScale;
            m_RTSADrawer.UpdateWhiteTrace = request.ActiveResults.HasFlag(ActiveResults.WhiteTrace);
        }

        // Just after the request has completed, we can do any post-processing steps we need to.
        // Find what we have stored, and scroll to the end to get our most recent.
        public void RequestCompleted()
        {
            // A capture search is queued only when a stored-slice view is active. Its result comes
            // back through PlaybackComplete and then UpdateCaptureInfo, which sets the scrollbar
            // ranges.
            if ((m_CurrentlyActiveResults.HasFlag(ActiveResults.Spectrogram)) ||
                (m_CurrentlyActiveResults.HasFlag(ActiveResults.PowerVsTime)))
            {
                m_PlaybackQueue.EnQueue(m_FindCapture);
            }
        }

        /// <summary>
        /// Invoke blocks the caller until the histogram has been plotted on the UI thread. The
        /// other NewData overloads do the same.
        /// </summary>
        public void NewData(NewPersistenceDataEventArgs eventArgs)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NewPersistentDataDelegate(this.NewData), new Object[] { eventArgs });
                return;
            }
            m_RTSADrawer.PlotHistogram(new RealTimeSADrawer.HistogramDrawerData(eventArgs));
        }

        public void NewData(NewSpectrumDataEventArgs eventArgs, DetectorMode detector)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NewSpectrumDataDelegate(this.NewData), new Object[] { eventArgs, detector });
                return;
            }
            m_RTSADrawer.PlotSpectrum(new RealTimeSADrawer.SpectrumDrawerData(eventArgs, detector));
        }

        public void NewData(NewRealTimePowerVsTimeDataEventArgs eventArgs, DetectorMode detector)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NewRealTimePowerVsTimeDataDelegate(this.NewData), new Object[] { eventArgs, detector });
                return;
            }
            // Also update settings to match spectrogram source
            m_RTSADrawer.RealTimePowerVsTimeDisplay = this.PowerVsTimeDrawEngine;
            m_RTSADrawer.PlotRealTimePowerVsTime(new RealTimeSADrawer.RealTimePowerVsTimeDrawerData(eventArgs));
        }

        /// <summary>
        /// Plots a spectrogram batch and then rewrites the args with the next scan window, and the
        /// caller can read both values back. The scan number recorded at the end is what
        /// UpdateCaptureInfo uses to place the spectrogram scrollbar.
        /// </summary>
        public void NewData(NewSpectrogramDataEventArgs eventArgs, int minSliceSize)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NewSpectrogramDataDelegate(this.NewData), new Object[] { eventArgs, minSliceSize });
                return;
            }
            m_RTSADrawer.PlotSpectrogram(new RealTimeSADrawer.SpectrogramDrawerData(eventArgs));

            // This counts the scans still stored beyond the end of this batch. For example, Max
            // 650 with ScanNumber 500 and 100 lines leaves 50.
            long numScans = eventArgs.MaxScanNumber - (eventArgs.ScanNumber + eventArgs.NumberOfScanLines);

            // Raising the count to minSliceSize and then to at least 1 keeps the next request from
            // asking for zero or a negative number of lines.
            if (numScans < minSliceSize)
            {
                numScans = minSliceSize;
            }

            if (numScans <= 0)
            {
                numScans = 1;
            }

            // When more scans are waiting than the display has lines, reading jumps ahead to the
            // newest ones. For example, Max 1000, ScanNumber 500, 100 lines and a display of 100
            // lines gives numScans 400, which is cut to 100, with the next start at 900. Otherwise
            // the next batch starts right after this one.
            if (numScans > m_RTSADrawer.SpectrogramDisplay.ScanLines)
            {
                numScans = m_RTSADrawer.SpectrogramDisplay.ScanLines;
                eventArgs.setNextScanNumber(eventArgs.MaxScanNumber - numScans);
            }
            else
            {
                eventArgs.setNextScanNumber(eventArgs.ScanNumber + eventArgs.NumberOfScanLines);
            }
            eventArgs.setNumberOfScanLines((int)numScans);
            // This reads ScanNumber after setNextScanNumber has run, so it holds whatever value
            // the args report at that point.
            m_LastSpectrogramScan = eventArgs.ScanNumber;
        }

        /// <summary>
        /// Handles the powergram in the same way as the spectrogram overload, but clamps against
        /// PowergramDisplay.ScanLines and records the scan number that the powergram scrollbar
        /// uses.
        /// </summary>
        public void NewData(NewPowerVsTimeDataEventArgs eventArgs, int minSliceSize)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NewPowerVsTimeDataDelegate(this.NewData), new Object[] { eventArgs, minSliceSize });
                return;
            }
            // Also update settings to match spectrogram source
            m_RTSADrawer.RealTimePowerVsTimeDisplay = this.PowerVsTimeDrawEngine;
            m_RTSADrawer.PlotPowergram(new RealTimeSADrawer.NewPowergramDrawerData(eventArgs));

            // The count uses the same example as the spectrogram overload: Max 650, ScanNumber 500
            // and 100 lines leave 50 scans, which are then raised to minSliceSize and to at least
            // 1.
            long numScans = eventArgs.MaxScanNumber - (eventArgs.ScanNumber + eventArgs.NumberOfScanLines);

            if (numScans < minSliceSize)
            {
                numScans = minSliceSize;
            }

            if (numScans <= 0)
            {
                numScans = 1;
            }

            // When the remaining scans exceed the powergram's visible lines, the next fetch skips
            // to the newest ScanLines scans.
            if (numScans > m_RTSADrawer.PowergramDisplay.ScanLines)
            {
                numScans = m_RTSADrawer.PowergramDisplay.ScanLines;
                eventArgs.setNextScanNumber(eventArgs.MaxScanNumber - numScans);
            }
            else
            {
                eventArgs.setNextScanNumber(eventArgs.ScanNumber + eventArgs.NumberOfScanLines);
            }
            eventArgs.setNumberOfScanLines((int)numScans);
            m_LastPowergramScan = eventArgs.ScanNumber;
        }

        /// <summary>
        /// Moves the marker one stored slice for each standard wheel notch (Delta 120). Positive
        /// Delta raises the line number. Because of integer division, a smaller Delta such as 60
        /// moves nothing. The new line is clamped to the scrollbar's range, but the scrollbar's
        /// Value is not updated here.
        /// </summary>
        private void SpectrogramMouseWheel(object sender, MouseEventArgs args)
        {
            SpectrogramControl spectrogram = (SpectrogramControl)sender;
            ScrollBar scrollbar = null;
            int channelNumber;

            if (spectrogram == Spectrogram)
            {
                channelNumber = 0;
                scrollbar = SpectrogramScrollBar;
            }
            else
            {
                channelNumber = 1;
                scrollbar = PowergramScrollbar;
            }

            int newLocation = (int)spectrogram.MarkerLineAbsolute + args.Delta / 120;
            if (newLocation > scrollbar.Maximum)
            {
                newLocation = scrollbar.Maximum;
            }
            if (newLocation < scrollbar.Minimum)
            {
                newLocation = scrollbar.Minimum;
            }
            // UpdateDisplay is off while the line and marker change, so the control does not
            // redraw part-way through.
            spectrogram.UpdateDisplay = false;
            spectrogram.ShowLine((uint)newLocation);
            spectrogram.MarkerLineAbsolute = (uint)newLocation;
            spectrogram.UpdateDisplay = true;

            // Queues playback of the single slice under the marker. Its completion comes back
            // through PlaybackComplete on the update request's ID.
            m_PlaybackQueue.EnQueue(m_UpdateSpectrogramPlayback, channelNumber, newLocation, 1);
        }

        /// <summary>
        /// Runs synchronously. It queues playback of the exposed scans on the right channel and
        /// then blocks the thread that raised the event in WaitForScan, until the handler calls
        /// ExposeScanPlaybackUI with the stored position and count. The using block disposes the
        /// handler after the wait.
        /// </summary>
        private void ExposeScan(object sender, SpectrogramControl.SpectrogramScanExposeEventArgs args)
        {
            int channelNumber = 0;

            if (sender == Powergram)
            {
                channelNumber = 1;
            }

            using (ExposeScanHandler handler = new ExposeScanHandler(m_ExposeScanPlayback, args.ScreenPosition, args.NumberOfScans))
            {
                handler.OnExpose = ExposeScanPlaybackUI;

                m_PlaybackQueue.EnQueue(m_ExposeScanPlayback, channelNumber, (int)args.ScanNumber, (int)args.NumberOfScans);

                handler.WaitForScan();
            }
        }

        // Spectrogram playback UI update handler.
        // Get called when listener and capture playback comes back from
        // file reading.
        private void UpdateSpectrogramPlaybackUI(CompleteEventArgs eventArgs)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateSpectrogramPlaybackUIDelegate(this.UpdateSpectrogramPlaybackUI), new Object[] { eventArgs });
                return;
            }

            // The bin count comes from the spectrogram control (1024 from the designer), so the
            // slice written to the trace is cut to one slice's width.
            int totalBins = (int)Spectrogram.FrequencyBins;

            if (eventArgs.DataFormat == DataFormatEnum.Spectrogram)
            {
                RealTimeSpectrumDrawEngine.CData.DataSet(eventArgs.Data, false, false, totalBins);
            }
            else if (eventArgs.DataFormat == DataFormatEnum.Capture)
            {
                // The capture data is read back from the marshaller's first buffer, which is the
                // client buffer registered in the constructor. The first slice time becomes
                // DateTime ticks for the marker-time display.
                SpectrogramPlaybackBuffer spectrogramBuffer = eventArgs.DataMarshallingObject.GetBuffer(0).ClientBuffer as SpectrogramPlaybackBuffer;
                RealTimeSpectrumDrawEngine.CData.DataSet(spectrogramBuffer.SliceData, false, false, totalBins);
                DateTime markerTime = new DateTime((long)spectrogramBuffer.SliceTimes[0]);
                m_RTSADrawer.SetSpectrogramMarkerTime = markerTime;
            }

            RealTimeSpectrumDrawEngine.Refresh();
        }
        // Power vs Time playback UI update handler.
        // Get called when listener and capture playback comes back from
        // file reading.
        private void UpdatePowergramPlaybackUI(CompleteEventArgs eventArgs)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateSpectrogramPlaybackUIDelegate(this.UpdatePowergramPlaybackUI), new Object[] { eventArgs });
                return;
            }

            int totalBins = (int)Powergram.FrequencyBins;

            if (eventArgs.DataFormat == DataFormatEnum.Spectrogram)
            {
                PowerVsTimeDrawEngine.CData.DataSet(eventArgs.Data, false, false, totalBins);
            }
            else
            {
                SpectrogramPlaybackBuffer spectrogramBuffer = eventArgs.DataMarshallingObject.GetBuffer(0).ClientBuffer as SpectrogramPlaybackBuffer;
                PowerVsTimeDrawEngine.CData.DataSet(spectrogramBuffer.SliceData, false, false, totalBins);
                DateTime markerTime = new DateTime((long)spectrogramBuffer.SliceTimes[0]);
                m_RTSADrawer.SetPowergramMarkerTime = markerTime;
            }

            PowerVsTimeDrawEngine.Refresh();
        }

        /// <summary>
        /// Fills exposed screen lines from playback data. Scan k comes from offset k times the bin
        /// count, so with 1024 bins, three scans read from indexes 0, 1024 and 2048.
        /// Spectrogram-format data always goes to the spectrogram. Capture data goes to the
        /// powergram when buffer 0 reports channel 1.
        /// </summary>
        private void ExposeScanPlaybackUI(CompleteEventArgs eventArgs, uint screenPosition, uint numberOfScans)
        {
            if (eventArgs.DataFormat == DataFormatEnum.Spectrogram)
            {
                // With no raw data, the exposed lines are left as they are.
                if (eventArgs.Data == null)
                {
                    return;
                }

                for (uint offset = 0; offset < numberOfScans; ++offset)
                {
                    Spectrogram.FillInScan(screenPosition + offset, eventArgs.Data, (int)(offset * Spectrogram.FrequencyBins), (int)Spectrogram.FrequencyBins);
                }
            }
            else if (eventArgs.DataFormat == DataFormatEnum.Capture)
            {
                SpectrogramPlaybackBuffer spectrogramBuffer = eventArgs.DataMarshallingObject.GetBuffer(0).ClientBuffer as SpectrogramPlaybackBuffer;
                SpectrogramControl spectrogram = Spectrogram;

                if (eventArgs.DataMarshallingObject.GetBuffer(0).Channel == 1)
                {
                    spectrogram = Powergram;
                }
                for (uint offset = 0; offset < numberOfScans; ++offset)
                {
                    spectrogram.FillInScan(screenPosition + offset, spectrogramBuffer.SliceData, (int)(offset * spectrogram.FrequencyBins), (int)spectrogram.FrequencyBins);
                }
            }
        }

        /// <summary>
        /// Sends a successful completion to its UI update by matching the request ID. Failed
        /// operations and unmatched IDs are dropped without any UI change. For the update request,
        /// capture data on channel 0 goes to the spectrogram view and other channels to the
        /// powergram view.
        /// </summary>
        private void PlaybackComplete(object sender, object args)
        {
            CompleteEventArgs eventArgs = args as CompleteEventArgs;
            if (eventArgs.SuccessfulOperation)
            {
                if (eventArgs.RequestID == m_UpdateSpectrogramPlayback.RequestID)
                {
                    if (eventArgs.DataFormat == DataFormatEnum.Capture)
                    {
                        if (eventArgs.DataMarshallingObject.GetBuffer(0).Channel == 0)
                        {
                            UpdateSpectrogramPlaybackUI(eventArgs);
                        }
                        else
                        {
                            UpdatePowergramPlaybackUI(eventArgs);
                        }
                    }
                    else
                    {
                        // This means that the spectrogram comes
                        // back to us as raw data.  Fine for the spectrogram
                        // draw engine, but hard to get at the time of a trace, and
                        // also not the most efficient way to do things.
                        UpdateSpectrogramPlaybackUI(eventArgs);
                    }
                }
                else if (eventArgs.RequestID == m_FindCapture.RequestID)
                {
                    UpdateCaptureInfo(eventArgs);
                }
            }
        }

        /// <summary>
        /// Uses only the first capture found. Each enabled channel sets its slice total and a
        /// scrollbar range covering at most CurrentMaxSlices of the newest slices. For example,
        /// 12000 points with both results active gives Minimum 7000 and Maximum 12000. The last
        /// live scan is then clamped into that range before it becomes Value, because ScrollBar
        /// throws when Value is out of range.
        /// </summary>
        private void UpdateCaptureInfo(CompleteEventArgs eventArgs)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new UpdateSpectrogramPlaybackUIDelegate(this.UpdateCaptureInfo), new Object[] { eventArgs });
                return;
            }

            if (eventArgs.CapturesFound[0].EnabledChannels[0])
            {
                m_TotalSpectrogramSlices = (uint)eventArgs.CapturesFound[0].AcquisitionPoints[0];
                SpectrogramScrollBar.Maximum = eventArgs.CapturesFound[0].AcquisitionPoints[0];
                if (SpectrogramScrollBar.Maximum > CurrentMaxSlices())
                {
                    SpectrogramScrollBar.Minimum = (int)(SpectrogramScrollBar.Maximum - CurrentMaxSlices());
                }
                else
                {
                    SpectrogramScrollBar.Minimum = 0;
                }
                if (m_LastSpectrogramScan < SpectrogramScrollBar.Minimum)
                {
                    SpectrogramScrollBar.Value = SpectrogramScrollBar.Minimum;
                }
                else if (m_LastSpectrogramScan > SpectrogramScrollBar.Maximum)
                {
                    SpectrogramScrollBar.Value = SpectrogramScrollBar.Maximum;
                }
                else
                {
                    SpectrogramScrollBar.Value = (int)m_LastSpectrogramScan;
                }
            }
            // Channel 1 drives the powergram scrollbar with the same windowing and clamping as
            // channel 0. It uses the last powergram scan from NewData.
            if (eventArgs.CapturesFound[0].EnabledChannels[1])
            {
                    PowergramScrollbar.Maximum = eventArgs.CapturesFound[0].AcquisitionPoints[1];
                    m_TotalPowerVsTimeSlices = (uint)eventArgs.CapturesFound[0].AcquisitionPoints[1];
                    if (PowergramScrollbar.Maximum > CurrentMaxSlices())
                    {
                        PowergramScrollbar.Minimum = (int)(PowergramScrollbar.Maximum - CurrentMaxSlices());
                    }
                    else
                    {
                        PowergramScrollbar.Minimum = 0;
                    }
                    if (m_LastPowergramScan < PowergramScrollbar.Minimum)
                    {
                        PowergramScrollbar.Value = PowergramScrollbar.Minimum;
                    }
                    else if (m_LastPowergramScan > PowergramScrollbar.Maximum)
                    {
                        PowergramScrollbar.Value = PowergramScrollbar.Maximum;
                    }
                    else
                    {
                        PowergramScrollbar.Value = (int)m_LastPowergramScan;
                    }
                }           
        }

        /// <summary>
        /// The marker follows every scroll event so dragging feels immediate, but a channel-0
        /// playback request is queued only on EndScroll, so a drag queues one fetch and not one per
        /// position.
        /// </summary>
        private void SpectrogramScrollBar_Scroll(object sender, ScrollEventArgs e)
        {
            Spectrogram.UpdateDisplay = false;
            Spectrogram.ShowLine((uint)e.NewValue);
            Spectrogram.MarkerLineAbsolute = (uint)e.NewValue;
            Spectrogram.UpdateDisplay = true;

            if (e.Type == ScrollEventType.EndScroll)
            {
                m_PlaybackQueue.EnQueue(m_UpdateSpectrogramPlayback, 0, e.NewValue, 1);
            }
        }

        /// <summary>
        /// Works like the spectrogram scroll handler but for channel 1. Playback is again requested
        /// only when the scroll ends.
        /// </summary>
        private void PowergramScrollbar_Scroll(object sender, ScrollEventArgs e)
        {
            Powergram.UpdateDisplay = false;
            Powergram.ShowLine((uint)e.NewValue);
            Powergram.MarkerLineAbsolute = (uint)e.NewValue;
            Powergram.UpdateDisplay = true;

            if (e.Type == ScrollEventType.EndScroll)
            {
                m_PlaybackQueue.EnQueue(m_UpdateSpectrogramPlayback, 1, e.NewValue, 1);
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Builds a 3-column grid with equal columns and rows of 45%, 45% and 10%. It places
        /// persistence, spectrum and power vs time in row 0, IQ, spectrogram and powergram tables
        /// in row 1, and the overflow-label panel across row 2. Both spectrogram controls get 1024
        /// bins, 100 scan lines and a range of -140 to 20. The scrollbar Scroll handlers are
        /// attached here, not in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.RealTimeSpectrumDrawEngine = new Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl();
            this.IQDrawEngine = new Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl();
            this.PowerVsTimeDrawEngine = new Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl();
            this.PersistencePanel = new System.Windows.Forms.Panel();
            this.PersistenceDrawEngine = new Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl();
            this.InfoPanel = new System.Windows.Forms.Panel();
            this.FFTMemoryReadModeOverflow = new System.Windows.Forms.Label();
            this.FifoOverflow = new System.Windows.Forms.Label();
            this.SpectrogramTable = new System.Windows.Forms.TableLayoutPanel();
            this.Spectrogram = new SpectrogramControl();
            this.SpectrogramScrollBar = new System.Windows.Forms.VScrollBar();
            this.SpectrogramMarkerTime = new System.Windows.Forms.Label();
            this.PowergramTable = new System.Windows.Forms.TableLayoutPanel();
            this.Powergram = new SpectrogramControl();
            this.PowergramScrollbar = new System.Windows.Forms.VScrollBar();
            this.PowergramMarkerTime = new System.Windows.Forms.Label();
            this.TableLayout.SuspendLayout();
            this.PersistencePanel.SuspendLayout();
            this.InfoPanel.SuspendLayout();
            this.SpectrogramTable.SuspendLayout();
            this.PowergramTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // TableLayout
            // 
            this.TableLayout.ColumnCount = 3;
            this.TableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.TableLayout.Controls.Add(this.RealTimeSpectrumDrawEngine, 1, 0);
            this.TableLayout.Controls.Add(this.IQDrawEngine, 0, 1);
            this.TableLayout.Controls.Add(this.PowerVsTimeDrawEngine, 2, 0);
            this.TableLayout.Controls.Add(this.PersistencePanel, 0, 0);
            this.TableLayout.Controls.Add(this.InfoPanel, 0, 2);
            this.TableLayout.Controls.Add(this.SpectrogramTable, 1, 1);
            this.TableLayout.Controls.Add(this.PowergramTable, 2, 1);
            this.TableLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableLayout.Location = new System.Drawing.Point(0, 0);
            this.TableLayout.Name = "TableLayout";
            this.TableLayout.RowCount = 3;
            this.TableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.TableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.TableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.TableLayout.Size = new System.Drawing.Size(720, 449);
            this.TableLayout.TabIndex = 0;
            // 
            // RealTimeSpectrumDrawEngine
            // 
            this.RealTimeSpectrumDrawEngine.AnnIsLinesTopAuto = true;
            this.RealTimeSpectrumDrawEngine.AnnXColor = System.Drawing.Color.White;
            this.RealTimeSpectrumDrawEngine.AnnXNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.RealTimeSpectrumDrawEngine.AnnXTitle = "";
            this.RealTimeSpectrumDrawEngine.AnnXVisible = true;
            this.RealTimeSpectrumDrawEngine.AnnXYIsForeColor = true;
            this.RealTimeSpectrumDrawEngine.AnnYColor = System.Drawing.Color.White;
            this.RealTimeSpectrumDrawEngine.AnnYNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.RealTimeSpectrumDrawEngine.AnnYTitle = "";
            this.RealTimeSpectrumDrawEngine.AnnYVisible = true;
            this.RealTimeSpectrumDrawEngine.BorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.RealTimeSpectrumDrawEngine.CtlBelow = null;
            this.RealTimeSpectrumDrawEngine.DataAsStrings = new string[] { "" };
            this.RealTimeSpectrumDrawEngine.DataCount = 1;
            this.RealTimeSpectrumDrawEngine.DataScan = null;
            this.RealTimeSpectrumDrawEngine.DataXUnit = "";
            this.RealTimeSpectrumDrawEngine.DataYUnit = "";
            this.RealTimeSpectrumDrawEngine.DebugMask = 0;
            this.RealTimeSpectrumDrawEngine.DebugName = "";
            this.RealTimeSpectrumDrawEngine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RealTimeSpectrumDrawEngine.DrawAltColor = System.Drawing.Color.Red;
            this.RealTimeSpectrumDrawEngine.DrawBarType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBarDrawType.Lines;
            this.RealTimeSpectrumDrawEngine.DrawColor = System.Drawing.Color.Yellow;
            this.RealTimeSpectrumDrawEngine.DrawGraphType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGraphDrawType.Auto;
            this.RealTimeSpectrumDrawEngine.DrawLimit = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsDrawLimitType.LimitPerimeter;
            this.RealTimeSpectrumDrawEngine.DrawLineWidth = 0F;
            this.RealTimeSpectrumDrawEngine.DrawPointType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsPointDrawType.Line;
            this.RealTimeSpectrumDrawEngine.DrawShapeSize = 180;
            this.RealTimeSpectrumDrawEngine.DrawShapeType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsShapeDrawType.Auto;
            this.RealTimeSpectrumDrawEngine.DrawSymColor = System.Drawing.Color.Lime;
            this.RealTimeSpectrumDrawEngine.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.RealTimeSpectrumDrawEngine.DrawSymPilotSize = 15F;
            this.RealTimeSpectrumDrawEngine.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.RealTimeSpectrumDrawEngine.DrawSymStateSize = 15F;
            this.RealTimeSpectrumDrawEngine.DrawSymType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsSymbolDrawType.None;
            this.RealTimeSpectrumDrawEngine.GridBackColor = System.Drawing.Color.Black;
            this.RealTimeSpectrumDrawEngine.GridBorderColor = System.Drawing.Color.White;
            this.RealTimeSpectrumDrawEngine.GridBorderLineWidth = 0F;
            this.RealTimeSpectrumDrawEngine.GridBorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.RealTimeSpectrumDrawEngine.GridColor = System.Drawing.Color.White;
            this.RealTimeSpectrumDrawEngine.GridLineWidth = 0F;
            this.RealTimeSpectrumDrawEngine.GridText = new string[] { "" };
            this.RealTimeSpectrumDrawEngine.GridVisible = true;
            this.RealTimeSpectrumDrawEngine.GridXLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.RealTimeSpectrumDrawEngine.GridXMaxDecades = 5D;
            this.RealTimeSpectrumDrawEngine.GridXTicks = 10;
            this.RealTimeSpectrumDrawEngine.GridYLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.RealTimeSpectrumDrawEngine.GridYTicks = 10;
            this.RealTimeSpectrumDrawEngine.IsChanged = false;
            this.RealTimeSpectrumDrawEngine.IsKeyTranslateEnable = false;
            this.RealTimeSpectrumDrawEngine.IsRefreshOnChanged = true;
            this.RealTimeSpectrumDrawEngine.LegendDisplayMode = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.LegendDisplayType.Auto;
            this.RealTimeSpectrumDrawEngine.Location = new System.Drawing.Point(243, 3);
            this.RealTimeSpectrumDrawEngine.MkrColor = System.Drawing.Color.Red;
            this.RealTimeSpectrumDrawEngine.MkrIsOnDataPoint = true;
            this.RealTimeSpectrumDrawEngine.MkrsCount = 1;
            this.RealTimeSpectrumDrawEngine.MkrShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsMkrShapeType.Auto;
            this.RealTimeSpectrumDrawEngine.MkrsIsAnnotVisible = true;
            this.RealTimeSpectrumDrawEngine.MkrsIsCustom = false;
            this.RealTimeSpectrumDrawEngine.MkrsIsKeyEnable = true;
            this.RealTimeSpectrumDrawEngine.MkrsIsMouseEnable = true;
            this.RealTimeSpectrumDrawEngine.MkrsLineWidth = 0F;
            this.RealTimeSpectrumDrawEngine.MkrVisible = true;
            this.RealTimeSpectrumDrawEngine.Name = "RealTimeSpectrumDrawEngine";
            this.RealTimeSpectrumDrawEngine.SclXCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXCoordType.Linear;
            this.RealTimeSpectrumDrawEngine.SclXDataMax = 1D;
            this.RealTimeSpectrumDrawEngine.SclXDataMin = 0D;
            this.RealTimeSpectrumDrawEngine.SclXStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXAxisType.Auto;
            this.RealTimeSpectrumDrawEngine.SclYCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYCoordType.Real;
            this.RealTimeSpectrumDrawEngine.SclYMax = 1D;
            this.RealTimeSpectrumDrawEngine.SclYMin = 0D;
            this.RealTimeSpectrumDrawEngine.SclYStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYAxisType.Auto;
            this.RealTimeSpectrumDrawEngine.Size = new System.Drawing.Size(234, 196);
            this.RealTimeSpectrumDrawEngine.TabIndex = 1;
            this.RealTimeSpectrumDrawEngine.TraceAbove = null;
            // 
            // IQDrawEngine
            // 
            this.IQDrawEngine.AnnIsLinesTopAuto = true;
            this.IQDrawEngine.AnnXColor = System.Drawing.Color.White;
            this.IQDrawEngine.AnnXNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.IQDrawEngine.AnnXTitle = "";
            this.IQDrawEngine.AnnXVisible = true;
            this.IQDrawEngine.AnnXYIsForeColor = true;
            this.IQDrawEngine.AnnYColor = System.Drawing.Color.White;
            this.IQDrawEngine.AnnYNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.IQDrawEngine.AnnYTitle = "";
            this.IQDrawEngine.AnnYVisible = true;
            this.IQDrawEngine.BorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.IQDrawEngine.CtlBelow = null;
            this.IQDrawEngine.DataAsStrings = new string[] { "" };
            this.IQDrawEngine.DataCount = 2;
            this.IQDrawEngine.DataScan = null;
            this.IQDrawEngine.DataXUnit = "";
            this.IQDrawEngine.DataYUnit = "";
            this.IQDrawEngine.DebugMask = 0;
            this.IQDrawEngine.DebugName = "";
            this.IQDrawEngine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IQDrawEngine.DrawAltColor = System.Drawing.Color.Red;
            this.IQDrawEngine.DrawBarType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBarDrawType.Lines;
            this.IQDrawEngine.DrawColor = System.Drawing.Color.Blue;
            this.IQDrawEngine.DrawGraphType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGraphDrawType.Auto;
            this.IQDrawEngine.DrawLimit = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsDrawLimitType.LimitPerimeter;
            this.IQDrawEngine.DrawLineWidth = 0F;
            this.IQDrawEngine.DrawPointType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsPointDrawType.Line;
            this.IQDrawEngine.DrawShapeSize = 180;
            this.IQDrawEngine.DrawShapeType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsShapeDrawType.Auto;
            this.IQDrawEngine.DrawSymColor = System.Drawing.Color.Lime;
            this.IQDrawEngine.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.IQDrawEngine.DrawSymPilotSize = 15F;
            this.IQDrawEngine.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.IQDrawEngine.DrawSymStateSize = 15F;
            this.IQDrawEngine.DrawSymType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsSymbolDrawType.None;
            this.IQDrawEngine.GridBackColor = System.Drawing.Color.Black;
            this.IQDrawEngine.GridBorderColor = System.Drawing.Color.White;
            this.IQDrawEngine.GridBorderLineWidth = 0F;
            this.IQDrawEngine.GridBorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.IQDrawEngine.GridColor = System.Drawing.Color.White;
            this.IQDrawEngine.GridLineWidth = 0F;
            this.IQDrawEngine.GridText = new string[] { "" };
            this.IQDrawEngine.GridVisible = true;
            this.IQDrawEngine.GridXLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.IQDrawEngine.GridXMaxDecades = 5D;
            this.IQDrawEngine.GridXTicks = 10;
            this.IQDrawEngine.GridYLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.IQDrawEngine.GridYTicks = 10;
            this.IQDrawEngine.IsChanged = false;
            this.IQDrawEngine.IsKeyTranslateEnable = false;
            this.IQDrawEngine.IsRefreshOnChanged = true;
            this.IQDrawEngine.LegendDisplayMode = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.LegendDisplayType.Auto;
            this.IQDrawEngine.Location = new System.Drawing.Point(3, 205);
            this.IQDrawEngine.MkrColor = System.Drawing.Color.Red;
            this.IQDrawEngine.MkrIsOnDataPoint = true;
            this.IQDrawEngine.MkrsCount = 1;
            this.IQDrawEngine.MkrShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsMkrShapeType.Auto;
            this.IQDrawEngine.MkrsIsAnnotVisible = true;
            this.IQDrawEngine.MkrsIsCustom = false;
            this.IQDrawEngine.MkrsIsKeyEnable = true;
            this.IQDrawEngine.MkrsIsMouseEnable = true;
            this.IQDrawEngine.MkrsLineWidth = 0F;
            this.IQDrawEngine.MkrVisible = true;
            this.IQDrawEngine.Name = "IQDrawEngine";
            this.IQDrawEngine.SclXCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXCoordType.Linear;
            this.IQDrawEngine.SclXDataMax = 1D;
            this.IQDrawEngine.SclXDataMin = 0D;
            this.IQDrawEngine.SclXStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXAxisType.Auto;
            this.IQDrawEngine.SclYCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYCoordType.Real;
            this.IQDrawEngine.SclYMax = 1D;
            this.IQDrawEngine.SclYMin = 0D;
            this.IQDrawEngine.SclYStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYAxisType.Auto;
            this.IQDrawEngine.Size = new System.Drawing.Size(234, 196);
            this.IQDrawEngine.TabIndex = 2;
            this.IQDrawEngine.TraceAbove = null;
            // 
            // PowerVsTimeDrawEngine
            // 
            this.PowerVsTimeDrawEngine.AnnIsLinesTopAuto = true;
            this.PowerVsTimeDrawEngine.AnnXColor = System.Drawing.Color.White;
            this.PowerVsTimeDrawEngine.AnnXNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.PowerVsTimeDrawEngine.AnnXTitle = "";
            this.PowerVsTimeDrawEngine.AnnXVisible = true;
            this.PowerVsTimeDrawEngine.AnnXYIsForeColor = true;
            this.PowerVsTimeDrawEngine.AnnYColor = System.Drawing.Color.White;
            this.PowerVsTimeDrawEngine.AnnYNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.PowerVsTimeDrawEngine.AnnYTitle = "";
            this.PowerVsTimeDrawEngine.AnnYVisible = true;
            this.PowerVsTimeDrawEngine.BorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.PowerVsTimeDrawEngine.CtlBelow = null;
            this.PowerVsTimeDrawEngine.DataAsStrings = new string[] { "" };
            this.PowerVsTimeDrawEngine.DataCount = 1;
            this.PowerVsTimeDrawEngine.DataScan = null;
            this.PowerVsTimeDrawEngine.DataXUnit = "";
            this.PowerVsTimeDrawEngine.DataYUnit = "";
            this.PowerVsTimeDrawEngine.DebugMask = 0;
            this.PowerVsTimeDrawEngine.DebugName = "";
            this.PowerVsTimeDrawEngine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PowerVsTimeDrawEngine.DrawAltColor = System.Drawing.Color.Red;
            this.PowerVsTimeDrawEngine.DrawBarType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBarDrawType.Lines;
            this.PowerVsTimeDrawEngine.DrawColor = System.Drawing.Color.Yellow;
            this.PowerVsTimeDrawEngine.DrawGraphType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGraphDrawType.Auto;
            this.PowerVsTimeDrawEngine.DrawLimit = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsDrawLimitType.LimitPerimeter;
            this.PowerVsTimeDrawEngine.DrawLineWidth = 0F;
            this.PowerVsTimeDrawEngine.DrawPointType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsPointDrawType.Line;
            this.PowerVsTimeDrawEngine.DrawShapeSize = 180;
            this.PowerVsTimeDrawEngine.DrawShapeType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsShapeDrawType.Auto;
            this.PowerVsTimeDrawEngine.DrawSymColor = System.Drawing.Color.Lime;
            this.PowerVsTimeDrawEngine.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.PowerVsTimeDrawEngine.DrawSymPilotSize = 15F;
            this.PowerVsTimeDrawEngine.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.PowerVsTimeDrawEngine.DrawSymStateSize = 15F;
            this.PowerVsTimeDrawEngine.DrawSymType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsSymbolDrawType.None;
            this.PowerVsTimeDrawEngine.GridBackColor = System.Drawing.Color.Black;
            this.PowerVsTimeDrawEngine.GridBorderColor = System.Drawing.Color.White;
            this.PowerVsTimeDrawEngine.GridBorderLineWidth = 0F;
            this.PowerVsTimeDrawEngine.GridBorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.PowerVsTimeDrawEngine.GridColor = System.Drawing.Color.White;
            this.PowerVsTimeDrawEngine.GridLineWidth = 0F;
            this.PowerVsTimeDrawEngine.GridText = new string[] { "" };
            this.PowerVsTimeDrawEngine.GridVisible = true;
            this.PowerVsTimeDrawEngine.GridXLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.PowerVsTimeDrawEngine.GridXMaxDecades = 5D;
            this.PowerVsTimeDrawEngine.GridXTicks = 10;
            this.PowerVsTimeDrawEngine.GridYLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.PowerVsTimeDrawEngine.GridYTicks = 10;
            this.PowerVsTimeDrawEngine.IsChanged = false;
            this.PowerVsTimeDrawEngine.IsKeyTranslateEnable = false;
            this.PowerVsTimeDrawEngine.IsRefreshOnChanged = true;
            this.PowerVsTimeDrawEngine.LegendDisplayMode = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.LegendDisplayType.Auto;
            this.PowerVsTimeDrawEngine.Location = new System.Drawing.Point(483, 3);
            this.PowerVsTimeDrawEngine.MkrColor = System.Drawing.Color.Red;
            this.PowerVsTimeDrawEngine.MkrIsOnDataPoint = true;
            this.PowerVsTimeDrawEngine.MkrsCount = 1;
            this.PowerVsTimeDrawEngine.MkrShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsMkrShapeType.Auto;
            this.PowerVsTimeDrawEngine.MkrsIsAnnotVisible = true;
            this.PowerVsTimeDrawEngine.MkrsIsCustom = false;
            this.PowerVsTimeDrawEngine.MkrsIsKeyEnable = true;
            this.PowerVsTimeDrawEngine.MkrsIsMouseEnable = true;
            this.PowerVsTimeDrawEngine.MkrsLineWidth = 0F;
            this.PowerVsTimeDrawEngine.MkrVisible = true;
            this.PowerVsTimeDrawEngine.Name = "PowerVsTimeDrawEngine";
            this.PowerVsTimeDrawEngine.SclXCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXCoordType.Linear;
            this.PowerVsTimeDrawEngine.SclXDataMax = 1D;
            this.PowerVsTimeDrawEngine.SclXDataMin = 0D;
            this.PowerVsTimeDrawEngine.SclXStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXAxisType.Auto;
            this.PowerVsTimeDrawEngine.SclYCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYCoordType.Real;
            this.PowerVsTimeDrawEngine.SclYMax = 1D;
            this.PowerVsTimeDrawEngine.SclYMin = 0D;
            this.PowerVsTimeDrawEngine.SclYStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYAxisType.Auto;
            this.PowerVsTimeDrawEngine.Size = new System.Drawing.Size(234, 196);
            this.PowerVsTimeDrawEngine.TabIndex = 5;
            this.PowerVsTimeDrawEngine.TraceAbove = null;
            // 
            // PersistencePanel
            // 
            this.PersistencePanel.Controls.Add(this.PersistenceDrawEngine);
            this.PersistencePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PersistencePanel.Location = new System.Drawing.Point(3, 3);
            this.PersistencePanel.Name = "PersistencePanel";
            this.PersistencePanel.Size = new System.Drawing.Size(234, 196);
            this.PersistencePanel.TabIndex = 6;
            // 
            // PersistenceDrawEngine
            // 
            this.PersistenceDrawEngine.AnnIsLinesTopAuto = true;
            this.PersistenceDrawEngine.AnnXColor = System.Drawing.Color.White;
            this.PersistenceDrawEngine.AnnXNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.PersistenceDrawEngine.AnnXTitle = "";
            this.PersistenceDrawEngine.AnnXVisible = true;
            this.PersistenceDrawEngine.AnnXYIsForeColor = true;
            this.PersistenceDrawEngine.AnnYColor = System.Drawing.Color.White;
            this.PersistenceDrawEngine.AnnYNumberType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsNumberType.Metric;
            this.PersistenceDrawEngine.AnnYTitle = "";
            this.PersistenceDrawEngine.AnnYVisible = true;
            this.PersistenceDrawEngine.BorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.PersistenceDrawEngine.CtlBelow = null;
            this.PersistenceDrawEngine.DataAsStrings = new string[] { "" };
            this.PersistenceDrawEngine.DataCount = 1;
            this.PersistenceDrawEngine.DataScan = null;
            this.PersistenceDrawEngine.DataXUnit = "";
            this.PersistenceDrawEngine.DataYUnit = "";
            this.PersistenceDrawEngine.DebugMask = 0;
            this.PersistenceDrawEngine.DebugName = "";
            this.PersistenceDrawEngine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PersistenceDrawEngine.DrawAltColor = System.Drawing.Color.Red;
            this.PersistenceDrawEngine.DrawBarType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBarDrawType.Lines;
            this.PersistenceDrawEngine.DrawColor = System.Drawing.Color.Blue;
            this.PersistenceDrawEngine.DrawGraphType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGraphDrawType.Auto;
            this.PersistenceDrawEngine.DrawLimit = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsDrawLimitType.LimitPerimeter;
            this.PersistenceDrawEngine.DrawLineWidth = 0F;
            this.PersistenceDrawEngine.DrawPointType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsPointDrawType.Line;
            this.PersistenceDrawEngine.DrawShapeSize = 180;
            this.PersistenceDrawEngine.DrawShapeType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsShapeDrawType.Auto;
            this.PersistenceDrawEngine.DrawSymColor = System.Drawing.Color.Lime;
            this.PersistenceDrawEngine.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.PersistenceDrawEngine.DrawSymPilotSize = 15F;
            this.PersistenceDrawEngine.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsStateType.None;
            this.PersistenceDrawEngine.DrawSymStateSize = 15F;
            this.PersistenceDrawEngine.DrawSymType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsSymbolDrawType.None;
            this.PersistenceDrawEngine.GridBackColor = System.Drawing.Color.Black;
            this.PersistenceDrawEngine.GridBorderColor = System.Drawing.Color.White;
            this.PersistenceDrawEngine.GridBorderLineWidth = 0F;
            this.PersistenceDrawEngine.GridBorderStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsBorderType.FixedSingle;
            this.PersistenceDrawEngine.GridColor = System.Drawing.Color.White;
            this.PersistenceDrawEngine.GridLineWidth = 0F;
            this.PersistenceDrawEngine.GridText = new string[] { "" };
            this.PersistenceDrawEngine.GridVisible = true;
            this.PersistenceDrawEngine.GridXLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.PersistenceDrawEngine.GridXMaxDecades = 5D;
            this.PersistenceDrawEngine.GridXTicks = 10;
            this.PersistenceDrawEngine.GridYLineType = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsGridDrawType.Dot;
            this.PersistenceDrawEngine.GridYTicks = 10;
            this.PersistenceDrawEngine.IsChanged = false;
            this.PersistenceDrawEngine.IsKeyTranslateEnable = false;
            this.PersistenceDrawEngine.IsRefreshOnChanged = true;
            this.PersistenceDrawEngine.LegendDisplayMode = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.LegendDisplayType.Auto;
            this.PersistenceDrawEngine.Location = new System.Drawing.Point(0, 0);
            this.PersistenceDrawEngine.MkrColor = System.Drawing.Color.Red;
            this.PersistenceDrawEngine.MkrIsOnDataPoint = true;
            this.PersistenceDrawEngine.MkrsCount = 1;
            this.PersistenceDrawEngine.MkrShape = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsMkrShapeType.Auto;
            this.PersistenceDrawEngine.MkrsIsAnnotVisible = true;
            this.PersistenceDrawEngine.MkrsIsCustom = false;
            this.PersistenceDrawEngine.MkrsIsKeyEnable = true;
            this.PersistenceDrawEngine.MkrsIsMouseEnable = true;
            this.PersistenceDrawEngine.MkrsLineWidth = 0F;
            this.PersistenceDrawEngine.MkrVisible = true;
            this.PersistenceDrawEngine.Name = "PersistenceDrawEngine";
            this.PersistenceDrawEngine.SclXCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXCoordType.Linear;
            this.PersistenceDrawEngine.SclXDataMax = 1D;
            this.PersistenceDrawEngine.SclXDataMin = 0D;
            this.PersistenceDrawEngine.SclXStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsXAxisType.Auto;
            this.PersistenceDrawEngine.SclYCoordinate = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYCoordType.Real;
            this.PersistenceDrawEngine.SclYMax = 1D;
            this.PersistenceDrawEngine.SclYMin = 0D;
            this.PersistenceDrawEngine.SclYStyle = Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl.PhysicsYAxisType.Auto;
            this.PersistenceDrawEngine.Size = new System.Drawing.Size(234, 196);
            this.PersistenceDrawEngine.TabIndex = 0;
            this.PersistenceDrawEngine.TraceAbove = null;
            // 
            // InfoPanel
            // 
            this.TableLayout.SetColumnSpan(this.InfoPanel, 3);
            this.InfoPanel.Controls.Add(this.FFTMemoryReadModeOverflow);
            this.InfoPanel.Controls.Add(this.FifoOverflow);
            this.InfoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.InfoPanel.Location = new System.Drawing.Point(3, 407);
            this.InfoPanel.Name = "InfoPanel";
            this.InfoPanel.Size = new System.Drawing.Size(714, 39);
            this.InfoPanel.TabIndex = 7;
            // 
            // FFTMemoryReadModeOverflow
            // 
            this.FFTMemoryReadModeOverflow.AutoSize = true;
            this.FFTMemoryReadModeOverflow.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FFTMemoryReadModeOverflow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FFTMemoryReadModeOverflow.Location = new System.Drawing.Point(157, 0);
            this.FFTMemoryReadModeOverflow.Name = "FFTMemoryReadModeOverflow";
            this.FFTMemoryReadModeOverflow.Size = new System.Drawing.Size(303, 24);
            this.FFTMemoryReadModeOverflow.TabIndex = 42;
            this.FFTMemoryReadModeOverflow.Text = "FFT Memory Read Mode Overflow";
            this.FFTMemoryReadModeOverflow.Visible = false;
            // 
            // FifoOverflow
            // 
            this.FifoOverflow.AutoSize = true;
            this.FifoOverflow.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FifoOverflow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.FifoOverflow.Location = new System.Drawing.Point(3, 0);
            this.FifoOverflow.Name = "FifoOverflow";
            this.FifoOverflow.Size = new System.Drawing.Size(132, 24);
            this.FifoOverflow.TabIndex = 9;
            this.FifoOverflow.Text = "FIFO Overflow";
            // 
            // SpectrogramTable
            // 
            this.SpectrogramTable.ColumnCount = 2;
            this.SpectrogramTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.SpectrogramTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.SpectrogramTable.Controls.Add(this.Spectrogram, 0, 0);
            this.SpectrogramTable.Controls.Add(this.SpectrogramScrollBar, 1, 0);
            this.SpectrogramTable.Controls.Add(this.SpectrogramMarkerTime, 0, 1);
            this.SpectrogramTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpectrogramTable.Location = new System.Drawing.Point(243, 205);
            this.SpectrogramTable.Name = "SpectrogramTable";
            this.SpectrogramTable.RowCount = 2;
            this.SpectrogramTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90.49773F));
            this.SpectrogramTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.502262F));
            this.SpectrogramTable.Size = new System.Drawing.Size(234, 196);
            this.SpectrogramTable.TabIndex = 8;
            // 
            // Spectrogram
            // 
            this.Spectrogram.DisplayScale = true;
            this.Spectrogram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Spectrogram.FrequencyBins = ((uint)(1024u));
            this.Spectrogram.Location = new System.Drawing.Point(3, 3);
            this.Spectrogram.MarkerLine = ((uint)(0u));
            this.Spectrogram.MarkerLineAbsolute = ((uint)(0u));
            this.Spectrogram.MaxValue = 20D;
            this.Spectrogram.MinValue = -140D;
            this.Spectrogram.Name = "Spectrogram";
            this.Spectrogram.ScanLines = ((uint)(100u));
            this.Spectrogram.ShowMarker = false;
            this.Spectrogram.Size = new System.Drawing.Size(208, 171);
            this.Spectrogram.TabIndex = 0;
            this.Spectrogram.UpdateDisplay = true;
            // 
            // SpectrogramScrollBar
            // 
            this.SpectrogramScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpectrogramScrollBar.Location = new System.Drawing.Point(214, 0);
            this.SpectrogramScrollBar.Name = "SpectrogramScrollBar";
            this.SpectrogramScrollBar.Size = new System.Drawing.Size(20, 177);
            this.SpectrogramScrollBar.TabIndex = 1;
            this.SpectrogramScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.SpectrogramScrollBar_Scroll);
            // 
            // SpectrogramMarkerTime
            // 
            this.SpectrogramMarkerTime.AutoSize = true;
            this.SpectrogramTable.SetColumnSpan(this.SpectrogramMarkerTime, 2);
            this.SpectrogramMarkerTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SpectrogramMarkerTime.Location = new System.Drawing.Point(3, 177);
            this.SpectrogramMarkerTime.Name = "SpectrogramMarkerTime";
            this.SpectrogramMarkerTime.Size = new System.Drawing.Size(228, 19);
            this.SpectrogramMarkerTime.TabIndex = 2;
            this.SpectrogramMarkerTime.Text = "Time at Marker:";
            // 
            // PowergramTable
            // 
            this.PowergramTable.ColumnCount = 2;
            this.PowergramTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.PowergramTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.PowergramTable.Controls.Add(this.Powergram, 0, 0);
            this.PowergramTable.Controls.Add(this.PowergramScrollbar, 1, 0);
            this.PowergramTable.Controls.Add(this.PowergramMarkerTime, 0, 1);
            this.PowergramTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PowergramTable.Location = new System.Drawing.Point(483, 205);
            this.PowergramTable.Name = "PowergramTable";
            this.PowergramTable.RowCount = 2;
            this.PowergramTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90.90909F));
            this.PowergramTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.090909F));
            this.PowergramTable.Size = new System.Drawing.Size(234, 196);
            this.PowergramTable.TabIndex = 9;
            // 
            // Powergram
            // 
            this.Powergram.DisplayScale = true;
            this.Powergram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Powergram.FrequencyBins = ((uint)(1024u));
            this.Powergram.Location = new System.Drawing.Point(3, 3);
            this.Powergram.MarkerLine = ((uint)(0u));
            this.Powergram.MarkerLineAbsolute = ((uint)(0u));
            this.Powergram.MaxValue = 20D;
            this.Powergram.MinValue = -140D;
            this.Powergram.Name = "Powergram";
            this.Powergram.ScanLines = ((uint)(100u));
            this.Powergram.ShowMarker = false;
            this.Powergram.Size = new System.Drawing.Size(208, 172);
            this.Powergram.TabIndex = 0;
            this.Powergram.UpdateDisplay = true;
            // 
            // PowergramScrollbar
            // 
            this.PowergramScrollbar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PowergramScrollbar.Location = new System.Drawing.Point(214, 0);
            this.PowergramScrollbar.Name = "PowergramScrollbar";
            this.PowergramScrollbar.Size = new System.Drawing.Size(20, 178);
            this.PowergramScrollbar.TabIndex = 1;
            this.PowergramScrollbar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.PowergramScrollbar_Scroll);
            // 
            // PowergramMarkerTime
            // 
            this.PowergramMarkerTime.AutoSize = true;
            this.PowergramTable.SetColumnSpan(this.PowergramMarkerTime, 2);
            this.PowergramMarkerTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PowergramMarkerTime.Location = new System.Drawing.Point(3, 178);
            this.PowergramMarkerTime.Name = "PowergramMarkerTime";
            this.PowergramMarkerTime.Size = new System.Drawing.Size(228, 18);
            this.PowergramMarkerTime.TabIndex = 2;
            this.PowergramMarkerTime.Text = "Time at Marker:";
            // 
            // frmRealTimeSAQuadDisplayControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TableLayout);
            this.Name = "frmRealTimeSAQuadDisplayControl";
            this.Size = new System.Drawing.Size(720, 449);
            this.TableLayout.ResumeLayout(false);
            this.PersistencePanel.ResumeLayout(false);
            this.InfoPanel.ResumeLayout(false);
            this.InfoPanel.PerformLayout();
            this.SpectrogramTable.ResumeLayout(false);
            this.SpectrogramTable.PerformLayout();
            this.PowergramTable.ResumeLayout(false);
            this.PowergramTable.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region Variables
        /// <summary>
        /// The factory is used only in the constructor, to build the three CapturePlayback
        /// requests.
        /// </summary>
        private PhysicsRequestFactory m_requestFactory;
        private RealTimeSADrawer m_RTSADrawer;
        private PhysicsDrawEngineCtl m_WhiteTraceDisplay;

        /// <summary>
        /// Each request keeps its own RequestID for its lifetime, so completions can be matched to
        /// it. The update request serves both scrollbars and the wheel, with the channel chosen at
        /// queue time.
        /// </summary>
        private CapturePlaybackRequest m_UpdateSpectrogramPlayback;
        private CapturePlaybackRequest m_ExposeScanPlayback;
        private CapturePlaybackRequest m_FindCapture;
        /// <summary>
        /// These are the exact shim instances subscribed in the constructor, and Dispose needs them
        /// to unsubscribe.
        /// </summary>
        private CompleteEventHandler m_PlaybackComplete;
        private CompleteEventHandler m_FindHandler;
        private ClientSideBuffer m_ClientBuffer;
        private SpectrogramPlaybackBuffer m_SpectrogramPlaybackBuffer;
        /// <summary>
        /// These arrays back the slice buffer and are sized for 900 slices of 1024 values.
        /// </summary>
        private double[] m_PlaybackBuffer;
        private ulong[] m_PlaybackTimes;
        private double[] m_PlaybackDurations;
        private DataMarshallingObject m_DataMarshaller;
        private Guid m_CaptureResourceHandle;
        private Guid m_CaptureID;
        private CapturePlaybackQueue m_PlaybackQueue;
        private SpectrogramControl.ExposeScanEventHandler m_ExposeScan;

        /// <summary>
        /// Written only by SetDisplay. Until SetDisplay is first called it holds the enum's default
        /// value.
        /// </summary>
        private ActiveResults m_CurrentlyActiveResults;
        /// <summary>
        /// These hold the scan numbers recorded by the spectrogram and powergram NewData overloads.
        /// UpdateCaptureInfo clamps them into the scrollbar range to set Value.
        /// </summary>
        private long m_LastSpectrogramScan;
        private long m_LastPowergramScan;
        /// <summary>
        /// These back the public slice-total properties and are written only by UpdateCaptureInfo.
        /// </summary>
        private uint m_TotalSpectrogramSlices;
        private uint m_TotalPowerVsTimeSlices;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel TableLayout;
        private Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl RealTimeSpectrumDrawEngine;
        private Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl IQDrawEngine;
        private Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl PowerVsTimeDrawEngine;
        private System.Windows.Forms.Panel PersistencePanel;
        private Agilent.SA.Graph.DrawEngine.PhysicsDrawEngineCtl PersistenceDrawEngine;
        private System.Windows.Forms.Panel InfoPanel;
        private System.Windows.Forms.Label FifoOverflow;
        private System.Windows.Forms.Label FFTMemoryReadModeOverflow;
        private System.Windows.Forms.TableLayoutPanel SpectrogramTable;
        private SpectrogramControl Spectrogram;
        private System.Windows.Forms.VScrollBar SpectrogramScrollBar;
        private System.Windows.Forms.TableLayoutPanel PowergramTable;
        private SpectrogramControl Powergram;
        private System.Windows.Forms.VScrollBar PowergramScrollbar;
        private System.Windows.Forms.Label SpectrogramMarkerTime;
        private System.Windows.Forms.Label PowergramMarkerTime;
        #endregion

        #region Delegates
        /// <summary>
        /// Each delegate matches one public method's signature, so that method can pass itself to
        /// Invoke or BeginInvoke when it is called off the UI thread.
        /// </summary>
        private delegate void NewPersistentDataDelegate(NewPersistenceDataEventArgs eventArgs);
        private delegate void NewSpectrumDataDelegate(NewSpectrumDataEventArgs eventArgs, DetectorMode detector);
        private delegate void NewRealTimePowerVsTimeDataDelegate(NewRealTimePowerVsTimeDataEventArgs eventArgs, DetectorMode detector);
        private delegate void NewSpectrogramDataDelegate(NewSpectrogramDataEventArgs eventArgs, int minSliceSize);
        private delegate void NewPowerVsTimeDataDelegate(NewPowerVsTimeDataEventArgs eventArgs, int minSliceSize);
        /// <summary>
        /// This delegate is shared by both playback UI handlers and by UpdateCaptureInfo, because
        /// all three take a single CompleteEventArgs.
        /// </summary>
        private delegate void UpdateSpectrogramPlaybackUIDelegate(CompleteEventArgs eventArgs);
        private delegate void SetDisplayDelegate(ActiveResults activeResults);
        private delegate void ResetDisplayDelegate();
        #endregion
    }
}
