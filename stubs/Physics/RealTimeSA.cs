// Stand-in for the measurement engine's real-time spectrum analysis request (namespace
// Agilent.SAPhysics.RealTimeSA), which on the real engine drives an analyzer. The simulated RF
// input is one CW tone (ToneFrequency, ToneLevel, set by the caller) over a seeded noise floor.
// Process() raises the trigger events, then Frames frames of results for each flag of
// ActiveResults, recording spectrogram slices (channel 0) and power-vs-time scans (channel 1)
// into the factory's capture memory under CaptureID, then BaseComplete.
using System;
using System.Collections.Generic;
using System.Threading;
using Agilent.Physics;
using Agilent.SAPhysics.CapturePlayback;
using Agilent.SAPhysics.Traces;

namespace Agilent.SAPhysics.RealTimeSA
{
    [Flags]
    public enum ActiveResults
    {
        Persistence = 1,
        WhiteTrace = 2,
        Spectrogram = 4,
        PowerVsTime = 8,
        RealTimePowerVsTime = 16
    }

    public enum DetectorMode
    {
        Sample,
        Peak,
        Pit,
        Average
    }

    public delegate void TriggerEventHandler(object sender, object args);

    /// <summary>
    /// Shim for the trigger events; in-process the handler itself is handed back.
    /// </summary>
    public static class EventShimTrigger
    {
        public static TriggerEventHandler Create(TriggerEventHandler handler)
        {
            return handler;
        }
    }

    /// <summary>
    /// Client memory that capture playback copies slices into: slice i at SliceData[i * bins].
    /// </summary>
    public class SpectrogramPlaybackBuffer
    {
        public double[] SliceData { get; set; }
        public ulong[] SliceTimes { get; set; }
        public double[] SliceDurations { get; set; }
        public uint NumSlices { get; set; }
    }

    public class NewPersistenceDataEventArgs : EventArgs
    {
        public double Span { get; internal set; }
        public int FrequencyBins { get; internal set; }
        public int AmplitudeBins { get; internal set; }
        /// <summary>
        /// FrequencyBins x AmplitudeBins hit counts, one row per amplitude bin, lowest first.
        /// </summary>
        public int[] Histogram { get; internal set; }
        public int HistogramOffset { get; internal set; }
        public int FFTCount { get; internal set; }
        public bool HistogramLinearMagnitudeMode { get; internal set; }
        public bool FFTFifoOverflow { get; internal set; }
        public bool FFTMemoryReadModeOverflow { get; internal set; }
    }

    public class NewSpectrumDataEventArgs : EventArgs
    {
        public double Span { get; internal set; }
        public int FrequencyBins { get; internal set; }
        public double[] SampleDetectorTrace { get; internal set; }
        public int SampleDetectorOffset { get; internal set; }
        public double[] PeakDetectorTrace { get; internal set; }
        public int PeakDetectorOffset { get; internal set; }
        public double[] PitDetectorTrace { get; internal set; }
        public int PitDetectorOffset { get; internal set; }
        public double[] AverageDetectorTrace { get; internal set; }
        public int AverageDetectorOffset { get; internal set; }
    }

    /// <summary>
    /// Scans taken from capture memory: NumberOfScanLines scans from ScanNumber on, out of
    /// MaxScanNumber recorded. The client answers through setNextScanNumber and
    /// setNumberOfScanLines which scans the next frame brings.
    /// </summary>
    public class ScanDataEventArgs : EventArgs
    {
        internal long? m_NextScanNumber;
        internal int? m_NextNumberOfScanLines;

        public bool ADCOverRange { get; internal set; }
        public long ScanNumber { get; internal set; }
        public int NumberOfScanLines { get; internal set; }
        public long MaxScanNumber { get; internal set; }
        /// <summary>
        /// DateTime ticks of each scan.
        /// </summary>
        public long[] SliceTimes { get; internal set; }
        public int SliceTimeOffset { get; internal set; }

        public void setNextScanNumber(long scanNumber)
        {
            m_NextScanNumber = scanNumber;
        }

        public void setNumberOfScanLines(int numberOfScanLines)
        {
            m_NextNumberOfScanLines = numberOfScanLines;
        }
    }

    public class NewSpectrogramDataEventArgs : ScanDataEventArgs
    {
        public int FrequencyBins { get; internal set; }
        public double[] SpectrogramData { get; internal set; }
        public int SpectrogramDataOffset { get; internal set; }
    }

    public class NewPowerVsTimeDataEventArgs : ScanDataEventArgs
    {
        public int ScanLength { get; internal set; }
        public double[] PvTData { get; internal set; }
        public int PvTDataOffset { get; internal set; }
        public double[] ScanDurations { get; internal set; }
        public int ScanDurationsOffset { get; internal set; }
    }

    public class NewRealTimePowerVsTimeDataEventArgs : EventArgs
    {
        public bool ADCOverRange { get; internal set; }
        public int ScanLength { get; internal set; }
        public double[] PvTData { get; internal set; }
        public int PvTDataOffset { get; internal set; }
        public double ScanDuration { get; internal set; }
    }

    public class RealTimeSARequest : PhysicsRequest
    {
        /// <summary>
        /// Each run brings Frames frames; each frame acquires FFTsPerFrame spectra (one
        /// spectrogram slice each) and PvTScansPerFrame power-vs-time scans.
        /// </summary>
        public const int Frames = 20;
        public const int FFTsPerFrame = 8;
        public const int PvTScansPerFrame = 4;
        private const int FrequencyBins = 1024;
        private const int AmplitudeBins = 100;
        private const int PvTScanLength = 1024;
        private const double PvTScanDuration = 1e-3;
        private const double NoiseFloor = -100;
        private const double InputImpedance = 50;

        private Guid m_CaptureID = Guid.NewGuid();
        private Random m_Noise = new Random(1);
        private long m_NextSpectrogramScan;
        private int m_SpectrogramLines = FFTsPerFrame;
        private long m_NextPowerVsTimeScan;
        private int m_PowerVsTimeLines = PvTScansPerFrame;

        public event TriggerEventHandler WaitingToArmTrigger;
        public event TriggerEventHandler WaitForTrigger;
        public event TriggerEventHandler Triggered;
        public event EventHandler<NewPersistenceDataEventArgs> NewPersistenceData;
        public event EventHandler<NewSpectrumDataEventArgs> NewSpectrumData;
        public event EventHandler<NewSpectrogramDataEventArgs> NewSpectrogramData;
        public event EventHandler<NewPowerVsTimeDataEventArgs> NewPowerVsTimeData;
        public event EventHandler<NewRealTimePowerVsTimeDataEventArgs> NewRealTimePowerVsTimeData;

        public RealTimeSARequest(PhysicsRequestFactory factory)
            : base(factory)
        {
            CenterFrequency = 50e6;
            Span = 10e6;
            AmplitudeOffset = 0;
            AmplitudeScale = 10;
            ToneFrequency = 52e6;
            ToneLevel = -20;
        }

        public double CenterFrequency { get; set; }
        public double Span { get; set; }
        /// <summary>
        /// Reference level, dBm: the top of the amplitude window.
        /// </summary>
        public double AmplitudeOffset { get; set; }
        /// <summary>
        /// dB per division; the amplitude window is ten divisions.
        /// </summary>
        public double AmplitudeScale { get; set; }
        public ActiveResults ActiveResults { get; set; }
        /// <summary>
        /// Persistence rows in volts (0 up to the reference level) instead of dBm.
        /// </summary>
        public bool HistogramLinearMagnitudeMode { get; set; }
        /// <summary>
        /// The simulated input: a CW tone's frequency (Hz) and level (dBm).
        /// </summary>
        public double ToneFrequency { get; set; }
        public double ToneLevel { get; set; }

        /// <summary>
        /// The capture in the engine's capture memory that this request records into.
        /// </summary>
        public Guid CaptureID
        {
            get { return m_CaptureID; }
        }

        protected override void Run()
        {
            RaiseTrigger(WaitingToArmTrigger, true);
            RaiseTrigger(WaitingToArmTrigger, false);
            RaiseTrigger(WaitForTrigger, true);
            RaiseTrigger(WaitForTrigger, false);
            RaiseTrigger(Triggered, false);

            ActiveResults active = ActiveResults;
            bool overRange = ToneLevel > AmplitudeOffset;
            long time = DateTime.Now.Ticks;
            double sliceDuration = (Span > 0) ? FrequencyBins / Span : 1e-4;
            for (int frame = 0; frame < Frames; frame++)
            {
                double[][] spectra = new double[FFTsPerFrame][];
                for (int f = 0; f < FFTsPerFrame; f++)
                {
                    spectra[f] = Spectrum();
                    if ((active & ActiveResults.Spectrogram) != 0)
                    {
                        Factory.Captures.Record(m_CaptureID, 0, spectra[f], time, sliceDuration);
                    }
                    time += (long)(sliceDuration * TimeSpan.TicksPerSecond);
                }
                double[] pvt = null;
                for (int s = 0; s < PvTScansPerFrame; s++)
                {
                    pvt = PowerVsTimeScan();
                    if ((active & ActiveResults.PowerVsTime) != 0)
                    {
                        Factory.Captures.Record(m_CaptureID, 1, pvt, time, PvTScanDuration);
                    }
                    time += (long)(PvTScanDuration * TimeSpan.TicksPerSecond);
                }

                if ((active & ActiveResults.Persistence) != 0 && NewPersistenceData != null)
                {
                    NewPersistenceData(this, Persistence(spectra));
                }
                if ((active & ActiveResults.WhiteTrace) != 0 && NewSpectrumData != null)
                {
                    NewSpectrumData(this, Detectors(spectra));
                }
                if ((active & ActiveResults.Spectrogram) != 0 && NewSpectrogramData != null)
                {
                    NewSpectrogramDataEventArgs args = new NewSpectrogramDataEventArgs();
                    args.FrequencyBins = FrequencyBins;
                    args.SpectrogramData = ReadScans(args, 0, ref m_NextSpectrogramScan, ref m_SpectrogramLines, overRange, null);
                    NewSpectrogramData(this, args);
                    Answer(args, ref m_NextSpectrogramScan, ref m_SpectrogramLines);
                }
                if ((active & ActiveResults.PowerVsTime) != 0 && NewPowerVsTimeData != null)
                {
                    NewPowerVsTimeDataEventArgs args = new NewPowerVsTimeDataEventArgs();
                    args.ScanLength = PvTScanLength;
                    List<double> durations = new List<double>();
                    args.PvTData = ReadScans(args, 1, ref m_NextPowerVsTimeScan, ref m_PowerVsTimeLines, overRange, durations);
                    args.ScanDurations = durations.ToArray();
                    NewPowerVsTimeData(this, args);
                    Answer(args, ref m_NextPowerVsTimeScan, ref m_PowerVsTimeLines);
                }
                if ((active & ActiveResults.RealTimePowerVsTime) != 0 && NewRealTimePowerVsTimeData != null)
                {
                    NewRealTimePowerVsTimeDataEventArgs args = new NewRealTimePowerVsTimeDataEventArgs();
                    args.ADCOverRange = overRange;
                    args.ScanLength = PvTScanLength;
                    args.PvTData = pvt;
                    args.ScanDuration = PvTScanDuration;
                    NewRealTimePowerVsTimeData(this, args);
                }
                Thread.Sleep(25);
            }
            RaiseBaseComplete(new PhysicsInformation[0]);
        }

        private void RaiseTrigger(TriggerEventHandler handler, bool waiting)
        {
            if (handler != null)
            {
                handler(this, new TriggerEventArgs(waiting));
            }
        }

        /// <summary>
        /// One FFT in dBm: exponentially distributed noise power around NoiseFloor in every bin,
        /// plus the tone's power in the bin nearest its frequency.
        /// </summary>
        private double[] Spectrum()
        {
            double[] spectrum = new double[FrequencyBins];
            double start = CenterFrequency - Span / 2;
            int toneBin = (Span > 0) ? (int)Math.Round((ToneFrequency - start) / (Span / FrequencyBins)) : -1;
            for (int i = 0; i < FrequencyBins; i++)
            {
                double power = NoisePower(NoiseFloor);
                if (i == toneBin)
                {
                    power += Math.Pow(10, ToneLevel / 10);
                }
                spectrum[i] = 10 * Math.Log10(power);
            }
            return spectrum;
        }

        /// <summary>
        /// Power in the span over one scan time: the tone, when inside the span, over the noise
        /// of all the bins.
        /// </summary>
        private double[] PowerVsTimeScan()
        {
            double[] scan = new double[PvTScanLength];
            bool toneInSpan = Math.Abs(ToneFrequency - CenterFrequency) <= Span / 2;
            double tone = toneInSpan ? Math.Pow(10, ToneLevel / 10) : 0;
            for (int i = 0; i < PvTScanLength; i++)
            {
                scan[i] = 10 * Math.Log10(tone + NoisePower(NoiseFloor + 10 * Math.Log10(FrequencyBins)));
            }
            return scan;
        }

        private double NoisePower(double meanDbm)
        {
            return -Math.Log(1 - m_Noise.NextDouble()) * Math.Pow(10, meanDbm / 10);
        }

        /// <summary>
        /// Counts each FFT's bins into amplitude rows: dBm from AmplitudeOffset - 10 x
        /// AmplitudeScale up to AmplitudeOffset, or in linear mode volts from 0 up to the
        /// reference level's voltage.
        /// </summary>
        private NewPersistenceDataEventArgs Persistence(double[][] spectra)
        {
            bool linear = HistogramLinearMagnitudeMode;
            double bottom = linear ? 0 : AmplitudeOffset - 10 * AmplitudeScale;
            double top = linear ? Volts(AmplitudeOffset) : AmplitudeOffset;
            int[] histogram = new int[FrequencyBins * AmplitudeBins];
            foreach (double[] spectrum in spectra)
            {
                for (int i = 0; i < FrequencyBins; i++)
                {
                    double amplitude = linear ? Volts(spectrum[i]) : spectrum[i];
                    int row = (int)Math.Floor((amplitude - bottom) / (top - bottom) * AmplitudeBins);
                    if (row >= 0 && row < AmplitudeBins)
                    {
                        histogram[row * FrequencyBins + i]++;
                    }
                }
            }
            NewPersistenceDataEventArgs args = new NewPersistenceDataEventArgs();
            args.Span = Span;
            args.FrequencyBins = FrequencyBins;
            args.AmplitudeBins = AmplitudeBins;
            args.Histogram = histogram;
            args.FFTCount = spectra.Length;
            args.HistogramLinearMagnitudeMode = linear;
            return args;
        }

        private static double Volts(double dbm)
        {
            return Math.Sqrt(Math.Pow(10, dbm / 10) * 1e-3 * InputImpedance);
        }

        /// <summary>
        /// The frame's traces: Sample the last FFT, Peak and Pit the highest and lowest, Average
        /// the mean power.
        /// </summary>
        private NewSpectrumDataEventArgs Detectors(double[][] spectra)
        {
            double[] sample = spectra[spectra.Length - 1];
            double[] peak = new double[FrequencyBins];
            double[] pit = new double[FrequencyBins];
            double[] average = new double[FrequencyBins];
            for (int i = 0; i < FrequencyBins; i++)
            {
                peak[i] = double.MinValue;
                pit[i] = double.MaxValue;
                double sum = 0;
                foreach (double[] spectrum in spectra)
                {
                    peak[i] = Math.Max(peak[i], spectrum[i]);
                    pit[i] = Math.Min(pit[i], spectrum[i]);
                    sum += Math.Pow(10, spectrum[i] / 10);
                }
                average[i] = 10 * Math.Log10(sum / spectra.Length);
            }
            NewSpectrumDataEventArgs args = new NewSpectrumDataEventArgs();
            args.Span = Span;
            args.FrequencyBins = FrequencyBins;
            args.SampleDetectorTrace = sample;
            args.PeakDetectorTrace = peak;
            args.PitDetectorTrace = pit;
            args.AverageDetectorTrace = average;
            return args;
        }

        /// <summary>
        /// Fills the scan fields of args with the recorded scans the client asked for, as far as
        /// they exist, and returns their data laid end to end.
        /// </summary>
        private double[] ReadScans(ScanDataEventArgs args, int channel, ref long next, ref int lines, bool overRange, List<double> durations)
        {
            long recorded = Factory.Captures.Count(m_CaptureID, channel);
            long first = Math.Max(0, Math.Min(next, recorded));
            int count = (int)Math.Max(0, Math.Min(lines, recorded - first));
            List<double> data = new List<double>();
            long[] times = new long[count];
            for (int i = 0; i < count; i++)
            {
                CaptureSlice slice = Factory.Captures.Slice(m_CaptureID, channel, first + i);
                data.AddRange(slice.Data);
                times[i] = slice.Time;
                if (durations != null)
                {
                    durations.Add(slice.Duration);
                }
            }
            args.ADCOverRange = overRange;
            args.ScanNumber = first;
            args.NumberOfScanLines = count;
            args.MaxScanNumber = recorded;
            args.SliceTimes = times;
            return data.ToArray();
        }

        /// <summary>
        /// Takes the client's answer; without one the next frame goes on after these scans.
        /// </summary>
        private static void Answer(ScanDataEventArgs args, ref long next, ref int lines)
        {
            next = args.m_NextScanNumber ?? (args.ScanNumber + args.NumberOfScanLines);
            lines = args.m_NextNumberOfScanLines ?? lines;
        }
    }
}

namespace Agilent.SAPhysics.Traces
{
    /// <summary>
    /// Arguments of the trigger events: Waiting is true while the engine waits at that stage and
    /// false once it is past it.
    /// </summary>
    public class TriggerEventArgs : EventArgs
    {
        private bool m_Waiting;

        public TriggerEventArgs(bool waiting)
        {
            m_Waiting = waiting;
        }

        public bool Waiting
        {
            get { return m_Waiting; }
        }
    }
}
