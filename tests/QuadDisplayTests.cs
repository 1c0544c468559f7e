/*
 * Runs a real-time spectrum request built by a factory, feeds its events into the quad display,
 * and checks what each graph, spectrogram, label and scroll bar shows. It also tests the capture
 * playback queue with requests whose completion the test controls. QuadRig wires request events to
 * the display's NewData overloads and records the last or every event, so tests can compare the
 * display with the request's output. Run sets the display and scale from the request, calls
 * Process and waits for BaseComplete. Spectrogram frames reach the display only after
 * ForwardSpectrogram, so a test can leave earlier slices unread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.Physics;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SAPhysics.CapturePlayback;
using Agilent.SAPhysics.DataMarshalling;
using Agilent.SAPhysics.RealTimeSA;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    /// <summary>
    /// A real-time request joined to a quad display the way a host program joins them.
    /// </summary>
    internal class QuadRig : IDisposable
    {
        /// <summary>
        /// The same factory constructs the request and is handed to the display.
        /// </summary>
        public PhysicsRequestFactory Factory = new PhysicsRequestFactory("no bench");
        public RealTimeSARequest Request;
        public frmRealTimeSAQuadDisplayControl Display;
        public NewPersistenceDataEventArgs LastPersistence;
        public NewSpectrumDataEventArgs LastSpectrum;
        public List<NewSpectrogramDataEventArgs> Spectrograms = new List<NewSpectrogramDataEventArgs>();
        public List<NewPowerVsTimeDataEventArgs> PowerVsTimes = new List<NewPowerVsTimeDataEventArgs>();
        /// <summary>
        /// This is passed with every forwarded spectrogram frame. A test can lower it before a run,
        /// and the feedback test shows a short read raised to it.
        /// </summary>
        public int MinSliceSize = RealTimeSARequest.FFTsPerFrame;
        private Form m_Form;
        /// <summary>
        /// Set by the BaseComplete handler and polled by Run; volatile makes each read see the
        /// latest write.
        /// </summary>
        private volatile bool m_Done;

        public QuadRig(ActiveResults active)
        {
            Request = (RealTimeSARequest)Factory.ConstructRequest("RealTimeSA");
            Request.ActiveResults = active;
            Display = new frmRealTimeSAQuadDisplayControl(Factory);
            Display.CaptureID = Request.CaptureID;
            m_Form = Ui.Show(Display);
            // Each handler records the event before passing it on, so a test sees the same
            // arguments the display drew from. Spectrum frames are drawn with the peak detector,
            // and power-versus-time frames with PvTScansPerFrame.
            Request.NewPersistenceData += (sender, args) => { LastPersistence = args; Display.NewData(args); };
            Request.NewSpectrumData += (sender, args) => { LastSpectrum = args; Display.NewData(args, DetectorMode.Peak); };
            Request.NewPowerVsTimeData += (sender, args) => { PowerVsTimes.Add(args); Display.NewData(args, RealTimeSARequest.PvTScansPerFrame); };
            Request.BaseComplete += (sender, args) => m_Done = true;
        }

        public void ForwardSpectrogram()
        {
            // Every call adds another handler, so calling this twice would record and draw each
            // frame twice.
            Request.NewSpectrogramData += (sender, args) => { Spectrograms.Add(args); Display.NewData(args, MinSliceSize); };
        }

        public void Run()
        {
            // Clearing the flag lets a second run wait for its own BaseComplete. The display and
            // scale are set from the request before Process starts sending frames.
            m_Done = false;
            Display.SetDisplay(Request.ActiveResults);
            Display.SetScale(Request);
            Request.Process();
            Assert.True(Ui.Pump(() => m_Done));
        }

        public T Part<T>(string name)
        {
            return Ui.Field<T>(Display, name);
        }

        public void Dispose()
        {
            m_Form.Dispose();
        }
    }

    public class QuadDisplayTests
    {
        [Fact]
        public void RunFramesReachThePersistenceAndSpectrumGraphs()
        {
            using (QuadRig rig = new QuadRig(ActiveResults.Persistence | ActiveResults.WhiteTrace))
            {
                // A 100 MHz span around 1 GHz puts the persistence x axis and the white trace x
                // data at 950 MHz. The spectrum graph's x data starts at -50 MHz, relative to the
                // centre.
                rig.Request.CenterFrequency = 1e9;
                rig.Request.Span = 100e6;
                rig.Request.ToneFrequency = 1.01e9;
                rig.Run();

                PhysicsDrawEngineCtl persistence = rig.Part<PhysicsDrawEngineCtl>("PersistenceDrawEngine");
                Assert.Equal(rig.LastPersistence.Histogram, persistence.CMap.SumCounts);
                // The persistence map holds the request's counts as 1024 columns by 100 rows.
                Assert.Equal(new System.Drawing.Size(1024, 100), persistence.CMap.SumCountSize);
                Assert.Equal(950e6, persistence.CScale.XDataMin);
                Assert.Equal(0, persistence.CScale.YMax);
                Assert.Equal(-100, persistence.CScale.YMin);

                PhysicsDrawEngineCtl spectrum = rig.Part<PhysicsDrawEngineCtl>("RealTimeSpectrumDrawEngine");
                Assert.Equal(rig.LastSpectrum.PeakDetectorTrace, spectrum.CData.YData);
                Assert.Equal(-50e6, spectrum.CData.XData[0]);
                PhysicsDrawEngineCtl whiteTrace = rig.Part<PhysicsDrawEngineCtl>("m_WhiteTraceDisplay");
                Assert.Equal(950e6, whiteTrace.CData.XData[0]);
                Assert.Equal(rig.LastSpectrum.PeakDetectorTrace, whiteTrace.CData.YData);
            }
        }

        [Fact]
        public void PersistenceAxisSwitchesBetweenVoltsAndDbm()
        {
            using (QuadRig rig = new QuadRig(ActiveResults.Persistence))
            {
                PhysicsDrawEngineCtl persistence = rig.Part<PhysicsDrawEngineCtl>("PersistenceDrawEngine");
                // Each run applies the request's current mode, so the axis shows volts from 0,
                // then dBm from -100 after the next run.
                rig.Request.HistogramLinearMagnitudeMode = true;
                rig.Run();
                Assert.Equal(YCoordType.Volts, persistence.CScale.YCoordinate);
                Assert.Equal("Volts", persistence.AnnYTitle);
                Assert.Equal(0, persistence.CScale.YMin);

                rig.Request.HistogramLinearMagnitudeMode = false;
                rig.Run();
                Assert.Equal(YCoordType.DBM, persistence.CScale.YCoordinate);
                Assert.Equal("dBm", persistence.AnnYTitle);
                Assert.Equal(-100, persistence.CScale.YMin);
            }
        }

        [Fact]
        public void SubtractingNoiseNeedsAFloorStoredOnTheSameBinGrid()
        {
            using (QuadRig rig = new QuadRig(ActiveResults.Persistence))
            {
                rig.Run();
                RealTimeSADrawer drawer = rig.Part<RealTimeSADrawer>("m_RTSADrawer");
                PhysicsDrawEngineCtl persistence = rig.Part<PhysicsDrawEngineCtl>("PersistenceDrawEngine");
                // A copy of the last counts is the expected picture for plots that must leave the
                // counts unchanged.
                int[] counts = (int[])rig.LastPersistence.Histogram.Clone();
                // With SubtractNoise checked but no floor stored, the plot draws the counts
                // unchanged.
                drawer.SubtractNoise = new CheckBox();
                drawer.SubtractNoise.Checked = true;
                drawer.PlotHistogram(new RealTimeSADrawer.HistogramDrawerData(rig.LastPersistence));
                Assert.Equal(counts, persistence.CMap.SumCounts);

                drawer.StoreNoise = new CheckBox();
                drawer.StoreNoise.Checked = true;
                // The floor stored here comes from data with half as many counts and a width of
                // 512. It does not match the next frame's grid, so subtraction is skipped.
                drawer.PlotHistogram(new RealTimeSADrawer.HistogramDrawerData(rig.LastPersistence, new int[counts.Length / 2], 0, 512, 5e6));
                drawer.StoreNoise.Checked = false;
                drawer.PlotHistogram(new RealTimeSADrawer.HistogramDrawerData(rig.LastPersistence));
                Assert.Equal(counts, persistence.CMap.SumCounts);

                // With both boxes checked, the floor is stored from this frame and subtracted from
                // the same frame in one plot, so every count becomes 0.
                drawer.StoreNoise.Checked = true;
                drawer.PlotHistogram(new RealTimeSADrawer.HistogramDrawerData(rig.LastPersistence));
                Assert.All(persistence.CMap.SumCounts, count => Assert.Equal(0, count));
            }
        }

        [Fact]
        public void FramesAreDrawnFromTheDataTheyCarryAndAnEmptyPowergramFrameIsSkipped()
        {
            using (QuadRig rig = new QuadRig(ActiveResults.Spectrogram | ActiveResults.PowerVsTime))
            {
                List<NewSpectrogramDataEventArgs> frames = new List<NewSpectrogramDataEventArgs>();
                rig.Request.NewSpectrogramData += (sender, args) => frames.Add(args);
                rig.Run();
                SpectrogramControl spectrogram = rig.Part<SpectrogramControl>("Spectrogram");
                int lines = frames[0].NumberOfScanLines;
                // Processed values all at MaxValue must turn every drawn pixel of the frame's
                // lines into index 255, showing the drawer uses the processed array it is given.
                double[] processed = Enumerable.Repeat(spectrogram.MaxValue, lines * 1024).ToArray();
                rig.Part<RealTimeSADrawer>("m_RTSADrawer").PlotSpectrogram(new RealTimeSADrawer.SpectrogramDrawerData(frames[0], processed, 0, 1024));
                Assert.All(Pixels.Of(spectrogram, "m_SpectrogramBitmap").Take(lines * 1024), index => Assert.Equal(255, index));

                SpectrogramControl powergram = rig.Part<SpectrogramControl>("Powergram");
                uint drawLine = powergram.CurrentDrawLine;
                NewPowerVsTimeDataEventArgs empty = rig.PowerVsTimes.Last();
                // Reflection sets NumberOfScanLines to 0 on the last real power-versus-time frame.
                // Feeding it again must leave the powergram draw line where it was.
                typeof(ScanDataEventArgs).GetProperty("NumberOfScanLines").SetValue(empty, 0);
                rig.Display.NewData(empty, RealTimeSARequest.PvTScansPerFrame);
                Assert.Equal(drawLine, powergram.CurrentDrawLine);
            }
        }

        [Fact]
        public void SpectrogramScrollsWhenNewLinesPassTheLastRow()
        {
            using (QuadRig rig = new QuadRig(ActiveResults.Spectrogram))
            {
                rig.ForwardSpectrogram();
                rig.Run();
                SpectrogramControl spectrogram = rig.Part<SpectrogramControl>("Spectrogram");
                int lines = rig.Spectrograms.Sum(frame => frame.NumberOfScanLines);
                Assert.Equal(RealTimeSARequest.Frames * RealTimeSARequest.FFTsPerFrame, lines);
                // The newest line sits on the row just above the draw line, at its own scan number.
                Assert.Equal((uint)(lines - 1), spectrogram.TopOfScreen + spectrogram.CurrentDrawLine - 1);
                // The lines outnumber the rows here, so the draw line stays on the last row and
                // the marker follows it.
                Assert.Equal(spectrogram.ScanLines - 1, spectrogram.CurrentDrawLine);
                Assert.Equal(spectrogram.CurrentDrawLine, spectrogram.MarkerLine);
            }
        }

        [Fact]
        public void NextScanFeedbackKeepsUpAndIsClampedToTheScreen()
        {
            using (QuadRig rig = new QuadRig(ActiveResults.Spectrogram))
            {
                // Nobody takes the first run's lines, so its slices wait in capture memory.
                rig.Run();
                rig.ForwardSpectrogram();
                rig.MinSliceSize = 10;
                rig.Run();

                int recorded = RealTimeSARequest.Frames * RealTimeSARequest.FFTsPerFrame;
                // The second run's first frame starts at scan 0 with 8 lines. MaxScanNumber
                // already counts the first run's unread lines plus those 8.
                Assert.Equal(recorded + 8, rig.Spectrograms[0].MaxScanNumber);
                Assert.Equal(new long[] { 0, 8 }, new long[] { rig.Spectrograms[0].ScanNumber, rig.Spectrograms[0].NumberOfScanLines });
                // 160 pending lines are more than the 100 rows: the next read skips to the newest 100.
                Assert.Equal(new long[] { recorded + 8 - 100, 100 }, new long[] { rig.Spectrograms[1].ScanNumber, rig.Spectrograms[1].NumberOfScanLines });
                // Then 8 are pending, raised to the minimum slice size of 10.
                Assert.Equal(new long[] { recorded + 8, 10 }, new long[] { rig.Spectrograms[2].ScanNumber, rig.Spectrograms[2].NumberOfScanLines });
            }
        }

        [Fact]
        public void PlaybackSetsTheScrollBarsAndShowsTheSliceAtTheMarker()
        {
            using (QuadRig rig = new QuadRig(ActiveResults.Spectrogram | ActiveResults.PowerVsTime))
            {
                rig.ForwardSpectrogram();
                rig.Run();
                rig.Display.RequestCompleted();
                VScrollBar spectrogramBar = rig.Part<VScrollBar>("SpectrogramScrollBar");
                VScrollBar powergramBar = rig.Part<VScrollBar>("PowergramScrollbar");
                // After RequestCompleted the scroll bar maxima become 160 and 80, and each bar
                // sits on the ScanNumber of its last recorded frame.
                Assert.True(Ui.Pump(() => spectrogramBar.Maximum == 160 && powergramBar.Maximum == 80));
                Assert.Equal(rig.Spectrograms.Last().ScanNumber, spectrogramBar.Value);
                Assert.Equal(rig.PowerVsTimes.Last().ScanNumber, powergramBar.Value);

                // Scrolling to 10 lands in the second frame, which starts at scan 8, so the marker
                // slice is index 2 of it. The time label uses SliceTimes[2] as DateTime ticks, and
                // the spectrum shows the 1024 values from offset 2048. The marker's absolute line
                // becomes 10.
                Ui.Raise(spectrogramBar, "OnScroll", new ScrollEventArgs(ScrollEventType.EndScroll, 10));
                NewSpectrogramDataEventArgs frame = rig.Spectrograms[1];
                Assert.Equal(8, frame.ScanNumber);
                string time = "Time at Marker: " + new DateTime(frame.SliceTimes[2]).TimeOfDay;
                Label spectrogramTime = rig.Part<Label>("SpectrogramMarkerTime");
                Assert.True(Ui.Pump(() => spectrogramTime.Text == time));
                PhysicsDrawEngineCtl spectrum = rig.Part<PhysicsDrawEngineCtl>("RealTimeSpectrumDrawEngine");
                Assert.Equal(frame.SpectrogramData.Skip(2 * 1024).Take(1024), spectrum.CData.YData);
                Assert.Equal(10u, rig.Part<SpectrogramControl>("Spectrogram").MarkerLineAbsolute);

                // Scrolling to 5 lands in the frame starting at scan 4, at slice 1, so the label
                // uses SliceTimes[1] and the graph shows PvTData from 1024 to 2047.
                Ui.Raise(powergramBar, "OnScroll", new ScrollEventArgs(ScrollEventType.EndScroll, 5));
                NewPowerVsTimeDataEventArgs scans = rig.PowerVsTimes[1];
                Assert.Equal(4, scans.ScanNumber);
                time = "Time at Marker: " + new DateTime(scans.SliceTimes[1]).TimeOfDay;
                Label powergramTime = rig.Part<Label>("PowergramMarkerTime");
                Assert.True(Ui.Pump(() => powergramTime.Text == time));
                PhysicsDrawEngineCtl powerVsTime = rig.Part<PhysicsDrawEngineCtl>("PowerVsTimeDrawEngine");
                Assert.Equal(scans.PvTData.Skip(1024).Take(1024), powerVsTime.CData.YData);
            }
        }
    }

    public class CapturePlaybackQueueTests
    {
        /// <summary>
        /// A playback request that starts only when the test lets it, or never.
        /// </summary>
        private class GatedRequest : CapturePlaybackRequest
        {
            /// <summary>
            /// Launches counts calls to Process and Aborts counts AbortComplete events. Both are
            /// volatile because the tests poll them while the queue changes them.
            /// </summary>
            public volatile int Launches;
            public volatile int Aborts;

            public GatedRequest(PhysicsRequestFactory factory)
                : base(factory)
            {
                AbortComplete += (sender, args) => Aborts++;
            }

            /// <summary>
            /// Process only counts the launch, so the request stays in flight until Finish runs the
            /// base Process.
            /// </summary>
            public override void Process()
            {
                Launches++;
            }

            public void Finish()
            {
                base.Process();
            }
        }

        /// <summary>
        /// The queue works over a playback buffer with room for four slices of 1024 values, wrapped
        /// in a client buffer that is registered with a marshaller.
        /// </summary>
        private static CapturePlaybackQueue NewQueue(out ClientSideBuffer client)
        {
            SpectrogramPlaybackBuffer buffer = new SpectrogramPlaybackBuffer();
            buffer.SliceData = new double[4 * 1024];
            buffer.SliceTimes = new ulong[4];
            buffer.SliceDurations = new double[4];
            client = new ClientSideBuffer(buffer, 4);
            DataMarshallingObject marshaller = new DataMarshallingObject();
            marshaller.AddBuffer(client);
            return new CapturePlaybackQueue(client, marshaller, buffer);
        }

        [Fact]
        public void OneRequestIsInFlightAndTheQueuedOneFollowsItsCompletion()
        {
            PhysicsRequestFactory factory = new PhysicsRequestFactory("no bench");
            GatedRequest first = new GatedRequest(factory);
            GatedRequest second = new GatedRequest(factory);
            ClientSideBuffer client;
            CapturePlaybackQueue queue = NewQueue(out client);
            // The arguments are channel, offset and length, as the asserts on the second request
            // show. The first request launches at once, and the second waits while the first is in
            // flight.
            queue.EnQueue(first, 0, 0, 1);
            queue.EnQueue(second, 1, 2, 3);
            Assert.Equal(1, first.Launches);
            Assert.Equal(0, second.Launches);

            // Once the first finishes, the queue launches the second with offset 2, length 3 and a
            // Data operation, sets the client channel to 1, and aborts nothing.
            first.Finish();
            Assert.True(Ui.Pump(() => second.Launches == 1, 1000));
            Assert.Equal(2, second.Offset);
            Assert.Equal(3, second.Length);
            Assert.Equal(1, client.Channel);
            Assert.Equal(OperationEnum.Data, second.Operation);
            Assert.Equal(0, first.Aborts);
        }

        [Fact]
        public void ARequestThatNeverCompletesIsAbortedAndTheNextGoesOn()
        {
            PhysicsRequestFactory factory = new PhysicsRequestFactory("no bench");
            GatedRequest stuck = new GatedRequest(factory);
            GatedRequest next = new GatedRequest(factory);
            ClientSideBuffer client;
            CapturePlaybackQueue queue = NewQueue(out client);
            // The stuck request never finishes, so the queue aborts it only after at least about
            // 1.9 seconds. It then launches the next request, which was queued with no range, as a
            // Free operation.
            DateTime start = DateTime.Now;
            queue.EnQueue(stuck, 0, 0, 1);
            queue.EnQueue(next);

            Assert.True(Ui.Pump(() => next.Launches == 1, 5000));
            Assert.True(DateTime.Now - start >= TimeSpan.FromSeconds(1.9));
            Assert.Equal(1, stuck.Aborts);
            Assert.Equal(OperationEnum.Free, next.Operation);
        }
    }
}
