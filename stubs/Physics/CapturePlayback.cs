// Stand-in for the measurement engine's capture memory and capture playback (namespaces
// Agilent.SAPhysics.CapturePlayback, .DataMarshalling and .CSAAnalysis). Real-time requests record
// slices into the factory's capture memory; playback requests copy them into the client's
// SpectrogramPlaybackBuffer and describe the capture on every completion.
using System;
using System.Collections.Generic;
using Agilent.Physics;
using Agilent.SAPhysics.CSAAnalysis;
using Agilent.SAPhysics.DataMarshalling;
using Agilent.SAPhysics.RealTimeSA;

namespace Agilent.SAPhysics.CapturePlayback
{
    public enum OperationEnum
    {
        Data,
        Free
    }

    public enum DataFormatEnum
    {
        DataFormatSa,
        Spectrogram,
        Capture
    }

    public delegate void CompleteEventHandler(object sender, object args);

    public static class EventShim
    {
        /// <summary>
        /// In-process there is nothing to marshal, so the handler itself is handed back.
        /// </summary>
        public static CompleteEventHandler Create(CompleteEventHandler handler)
        {
            return handler;
        }
    }

    public class CompleteEventArgs : PhysicsResultEventArgs
    {
        public CompleteEventArgs(PhysicsInformation[] resultInformation)
            : base(resultInformation)
        {
        }

        public Guid RequestID { get; internal set; }
        public bool SuccessfulOperation { get; internal set; }
        public DataFormatEnum DataFormat { get; internal set; }
        /// <summary>
        /// Raw slices for DataFormat Spectrogram; with DataFormat Capture the data is in the
        /// client's buffer instead.
        /// </summary>
        public double[] Data { get; internal set; }
        public DataMarshallingObject DataMarshallingObject { get; internal set; }
        public CaptureDescription[] CapturesFound { get; internal set; }
    }

    public class CapturePlaybackRequest : PhysicsRequest
    {
        public event CompleteEventHandler Complete;

        public CapturePlaybackRequest(PhysicsRequestFactory factory)
            : base(factory)
        {
        }

        public int Offset { get; set; }
        public int Length { get; set; }
        public Guid ResourceHandle { get; set; }
        public Guid CaptureID { get; set; }
        public OperationEnum Operation { get; set; }
        public DataFormatEnum DataFormat { get; set; }
        public DataMarshallingObject DataMarshallingObject { get; set; }

        /// <summary>
        /// Data copies slices Offset to Offset + Length - 1 of the first buffer's channel into its
        /// SpectrogramPlaybackBuffer and completes with DataFormat Capture. Free has no client hold
        /// to release in-process, so it only describes the capture.
        /// </summary>
        protected override void Run()
        {
            List<PhysicsInformation> information = new List<PhysicsInformation>();
            bool successful = true;
            DataFormatEnum format = DataFormat;
            if (Operation == OperationEnum.Data)
            {
                format = DataFormatEnum.Capture;
                successful = CopySlices();
                if (!successful)
                {
                    information.Add(new PhysicsInformation(InformationType.Warning, "Slices " + Offset + " to "
                        + (Offset + Length - 1) + " are not all in the capture or the client buffer"));
                }
            }
            CompleteEventArgs args = new CompleteEventArgs(information.ToArray());
            args.RequestID = RequestID;
            args.SuccessfulOperation = successful;
            args.DataFormat = format;
            args.DataMarshallingObject = DataMarshallingObject;
            args.CapturesFound = new CaptureDescription[] { Factory.Captures.Describe(CaptureID) };
            CompleteEventHandler handler = Complete;
            if (handler != null)
            {
                handler(this, args);
            }
            RaiseBaseComplete(information.ToArray());
        }

        /// <summary>
        /// Slice i goes to SliceData[i * bins], bins being the buffer's room per slice; a slice
        /// that was never recorded is filled with NaN and fails the copy.
        /// </summary>
        private bool CopySlices()
        {
            ClientSideBuffer buffer = DataMarshallingObject.GetBuffer(0);
            SpectrogramPlaybackBuffer client = (SpectrogramPlaybackBuffer)buffer.ClientBuffer;
            int bins = client.SliceData.Length / client.SliceTimes.Length;
            bool copied = Length <= client.SliceTimes.Length;
            for (int i = 0; i < Length && i < client.SliceTimes.Length; i++)
            {
                CaptureSlice slice = Factory.Captures.Slice(CaptureID, buffer.Channel, Offset + i);
                if (slice == null)
                {
                    for (int b = 0; b < bins; b++)
                    {
                        client.SliceData[i * bins + b] = double.NaN;
                    }
                    copied = false;
                    continue;
                }
                Array.Copy(slice.Data, 0, client.SliceData, i * bins, Math.Min(bins, slice.Data.Length));
                client.SliceTimes[i] = (ulong)slice.Time;
                client.SliceDurations[i] = slice.Duration;
            }
            return copied;
        }
    }

    internal class CaptureSlice
    {
        public double[] Data;
        public long Time;
        public double Duration;
    }

    /// <summary>
    /// The engine's capture memory: per capture, two channels of recorded slices.
    /// </summary>
    internal class CaptureMemory
    {
        public const int Channels = 2;
        private Dictionary<Guid, List<CaptureSlice>[]> m_Captures = new Dictionary<Guid, List<CaptureSlice>[]>();

        public void Record(Guid captureID, int channel, double[] data, long time, double duration)
        {
            lock (m_Captures)
            {
                List<CaptureSlice>[] capture;
                if (!m_Captures.TryGetValue(captureID, out capture))
                {
                    capture = new List<CaptureSlice>[] { new List<CaptureSlice>(), new List<CaptureSlice>() };
                    m_Captures.Add(captureID, capture);
                }
                CaptureSlice slice = new CaptureSlice();
                slice.Data = data;
                slice.Time = time;
                slice.Duration = duration;
                capture[channel].Add(slice);
            }
        }

        public int Count(Guid captureID, int channel)
        {
            lock (m_Captures)
            {
                List<CaptureSlice>[] capture;
                return m_Captures.TryGetValue(captureID, out capture) ? capture[channel].Count : 0;
            }
        }

        /// <summary>
        /// The slice, or null when it was never recorded.
        /// </summary>
        public CaptureSlice Slice(Guid captureID, int channel, long index)
        {
            lock (m_Captures)
            {
                List<CaptureSlice>[] capture;
                if (channel < 0 || channel >= Channels || index < 0 || !m_Captures.TryGetValue(captureID, out capture)
                    || index >= capture[channel].Count)
                {
                    return null;
                }
                return capture[channel][(int)index];
            }
        }

        public CaptureDescription Describe(Guid captureID)
        {
            bool[] enabled = new bool[Channels];
            int[] points = new int[Channels];
            for (int channel = 0; channel < Channels; channel++)
            {
                points[channel] = Count(captureID, channel);
                enabled[channel] = points[channel] > 0;
            }
            return new CaptureDescription(enabled, points);
        }
    }
}

namespace Agilent.SAPhysics.DataMarshalling
{
    /// <summary>
    /// Describes where playback writes: the client's buffer and the channel, offset and length of
    /// the slices asked for.
    /// </summary>
    public class ClientSideBuffer
    {
        public ClientSideBuffer(object clientBuffer, int size)
        {
            ClientBuffer = clientBuffer;
            DataLength = size;
        }

        public object ClientBuffer { get; private set; }
        public int Channel { get; set; }
        public int DataOffset { get; set; }
        public int DataLength { get; set; }
        public Guid CaptureID { get; set; }
    }

    public class DataMarshallingObject
    {
        private List<ClientSideBuffer> m_Buffers = new List<ClientSideBuffer>();

        public void AddBuffer(ClientSideBuffer buffer)
        {
            m_Buffers.Add(buffer);
        }

        public void RemoveBuffer(int index)
        {
            m_Buffers.RemoveAt(index);
        }

        public ClientSideBuffer GetBuffer(int index)
        {
            return m_Buffers[index];
        }
    }
}

namespace Agilent.SAPhysics.CSAAnalysis
{
    /// <summary>
    /// What capture memory holds for one capture: which channels recorded and how many slices.
    /// </summary>
    public class CaptureDescription
    {
        private bool[] m_EnabledChannels;
        private int[] m_AcquisitionPoints;

        public CaptureDescription(bool[] enabledChannels, int[] acquisitionPoints)
        {
            m_EnabledChannels = enabledChannels;
            m_AcquisitionPoints = acquisitionPoints;
        }

        public bool[] EnabledChannels
        {
            get { return m_EnabledChannels; }
        }

        public int[] AcquisitionPoints
        {
            get { return m_AcquisitionPoints; }
        }
    }
}
