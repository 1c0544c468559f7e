/*
 * Runs capture playback requests one at a time and holds later ones in a first-in, first-out
 * queue. Enqueue launches a request at once when the queue is idle and stores it otherwise.
 * LaunchRequest fills the request and the shared client buffer, spectrogram buffer and data
 * marshaller from the entry, subscribes the completion handlers, calls Process and arms a one-shot
 * 2000 ms timer. Completion, abort-completion and timer callbacks can arrive on other threads, so
 * they share m_LockObject with Enqueue. When a request completes, or its abort completes after a
 * timeout, the next queued entry is launched; if the queue is empty, it goes back to idle.
 */
using System;
using System.Collections.Generic;
using Agilent.SAPhysics.CapturePlayback;
using Agilent.SAPhysics.DataMarshalling;
using Agilent.SAPhysics.RealTimeSA;
using System.Threading;
using Agilent.Physics;


namespace windowsTest
{
    /// <summary>
    /// This class is to be used to enque Capture Playback Requests
    /// new CapturePlaybackRequests can be added in the middle of completing an
    /// earlier request, because of the client call back this forces a thread shift
    /// 
    /// This class operates outside the Thread when processed and will re enter the
    /// thread in a following call.
    /// </summary>
    public class CapturePlaybackQueue
    {
        /// <summary>
        /// One queued entry: the request, the channel, position and length to play back, and the
        /// operation the request runs.
        /// </summary>
        private class PlaybackInfo
        {
            private int m_Channel;
            private int m_Position;
            private int m_Length;
            private CapturePlaybackRequest m_Request;
            private OperationEnum m_Operation;

            public int Channel
            {
                get { return m_Channel; }
            }

            public int Position
            {
                get { return m_Position; }
            }

            public int Length
            {
                get { return m_Length; }
            }

            public CapturePlaybackRequest Request
            {
                get { return m_Request; }
            }

            public OperationEnum Operation
            {
                get { return m_Operation; }
            }
            /// <summary>
            /// Data entry. LaunchRequest writes its channel, position and length into the request
            /// and the client buffer.
            /// </summary>
            public PlaybackInfo(CapturePlaybackRequest request, int channel, int position, int length)
            {
                m_Channel = channel;
                m_Position = position;
                m_Length = length;
                m_Request = request;
                m_Operation = OperationEnum.Data;
            }
            /// <summary>
            /// Free entry. Channel, position and length are all 0, so at launch the client buffer
            /// length and offset and NumSlices are set to 0.
            /// </summary>
            public PlaybackInfo(CapturePlaybackRequest request)
            {
                m_Request = request;
                m_Channel = 0;
                m_Position = 0;
                m_Length = 0;
                m_Operation = OperationEnum.Free;
            }
        }
        /// <summary>
        /// State shared between one launch and its timer. Each launch makes a new instance, so a
        /// late timer callback from an earlier request reads that request's state, not the current
        /// one.
        /// </summary>
        private class PlaybackState
        {
            /// <summary>
            /// Running becomes Completed on a normal completion, or TimedOut when the timer fires
            /// first. TimedOut becomes Finished if Complete still arrives.
            /// </summary>
            public enum CurrentState
            {
                Idle,
                Running,
                Completed,
                TimedOut,
                Finished
            }
            private CurrentState m_State;

            public PlaybackState()
            {
                this.m_State = CurrentState.Idle;
            }
            public CurrentState State
            {
                set
                {
                    m_State = value;
                }

                get
                {
                    return m_State;
                }
            }
        }

        private Guid m_CaptureResourceHandle;
        private Guid m_CaptureID;
        private ClientSideBuffer m_ClientBuffer;
        private DataMarshallingObject m_DataMarshaller;
        private SpectrogramPlaybackBuffer m_SpectrogramPlaybackBuffer;
        private Queue<PlaybackInfo> m_PlaybackQueue;
        /// <summary>
        /// Cleared when Enqueue launches a request. Set again only when a request ends and the
        /// queue is empty.
        /// </summary>
        private bool m_Idle;
        /// <summary>
        /// The shim-wrapped delegates are kept so that the same instances can later be removed with
        /// -=.
        /// </summary>
        private CompleteEventHandler m_PlaybackComplete;
        private AbortCompleteEventHandler m_AbortComplete;
        /// <summary>
        /// Null after a completion or an abort cleanup, which AbortComplete and RequestTimeout
        /// check for.
        /// </summary>
        private PlaybackInfo m_CurrentPlaybackRequest;
        private Timer m_RequestTimer;
        private PlaybackState m_CurrentState;

        // Lock object used for thread synchronization.
        private object m_LockObject = new object();

        /// <summary>
        /// Every request shares these buffers and this marshaller. Each launch rewrites them, so
        /// they hold the settings of whichever request is running.
        /// </summary>
        public CapturePlaybackQueue(ClientSideBuffer clientBuffer, DataMarshallingObject dataMarshaller,
            SpectrogramPlaybackBuffer spectrogramPlaybackBuffer)
        {
            m_ClientBuffer = clientBuffer;
            m_SpectrogramPlaybackBuffer = spectrogramPlaybackBuffer;
            m_DataMarshaller = dataMarshaller;
            m_PlaybackQueue = new Queue<PlaybackInfo>();
            m_Idle = true;
        }

        /// <summary>
        /// Read at each launch, so a change affects only requests launched afterwards.
        /// </summary>
        public Guid CaptureResourceHandle
        {
            get { return m_CaptureResourceHandle; }
            set { m_CaptureResourceHandle = value; }
        }

        public Guid CaptureID
        {
            get { return m_CaptureID; }
            set { m_CaptureID = value; }
        }

        public void EnQueue(CapturePlaybackRequest request, int channel, int position, int length)
        {
            Enqueue(new PlaybackInfo(request, channel, position, length));
        }

        public void EnQueue(CapturePlaybackRequest request)
        {
            Enqueue(new PlaybackInfo(request));
        }

        /// <summary>
        /// Both public overloads end here. Under the lock, an idle queue launches the entry at
        /// once; a busy one stores it for a completion handler to launch.
        /// </summary>
        private void Enqueue(PlaybackInfo info)
        {
            lock (m_LockObject)
            {
                if (m_Idle)
                {
                    m_Idle = false;
                    LaunchRequest(info);
                }
                else
                {
                    m_PlaybackQueue.Enqueue(info);
                }
            }
        }

        /// <summary>
        /// Every caller holds m_LockObject: Enqueue, PlaybackComplete and AbortComplete.
        /// </summary>
        private void LaunchRequest(PlaybackInfo info)
        {
            info.Request.Offset = info.Position;
            info.Request.Length = info.Length;
            m_ClientBuffer.DataLength = info.Length;
            m_ClientBuffer.DataOffset = info.Position;
            m_ClientBuffer.Channel = info.Channel;
            // In the default unchecked context, a Length of -1 becomes 4294967295 slices.
            m_SpectrogramPlaybackBuffer.NumSlices = (uint)info.Length;
            // Buffer 0 is removed before the client buffer is added, so the client buffer is added
            // anew on each launch.
            m_DataMarshaller.RemoveBuffer(0);
            m_DataMarshaller.AddBuffer(m_ClientBuffer);
            info.Request.ResourceHandle = m_CaptureResourceHandle;
            info.Request.CaptureID = this.CaptureID;
            m_ClientBuffer.CaptureID = this.CaptureID;
            info.Request.Operation = info.Operation;
            info.Request.DataMarshallingObject = m_DataMarshaller;
            info.Request.DataFormat = DataFormatEnum.DataFormatSa;

            m_PlaybackComplete = EventShim.Create(new CompleteEventHandler(this.PlaybackComplete));
            info.Request.Complete += m_PlaybackComplete;

            m_AbortComplete = PhysicsResultShim.Create(new AbortCompleteEventHandler(this.AbortComplete));
            info.Request.AbortComplete += m_AbortComplete;
            m_CurrentPlaybackRequest = info;

            info.Request.Process();
            m_CurrentState = new PlaybackState();
            m_CurrentState.State = PlaybackState.CurrentState.Running;
            // Fires once, 2000 ms after launch, because the period is Infinite. It receives this
            // launch's state object.
            m_RequestTimer = new Timer(this.RequestTimeout, m_CurrentState, 2000, System.Threading.Timeout.Infinite);
        }

        /// <summary>
        /// Detaches both handlers and clears the current entry, then advances the queue according
        /// to the state.
        /// </summary>
        void PlaybackComplete(object sender, object args)
        {
            lock (m_LockObject)
            {
                m_CurrentPlaybackRequest.Request.Complete -= m_PlaybackComplete;
                m_CurrentPlaybackRequest.Request.AbortComplete -= m_AbortComplete;
                m_CurrentPlaybackRequest = null;
                // Running means the timer has not fired yet. The timer is stopped and the state
                // set to Completed, so a callback already in flight finds a non-Running state and
                // does nothing.
                if (m_CurrentState.State == PlaybackState.CurrentState.Running)
                {
                    m_RequestTimer.Dispose();
                    m_CurrentState.State = PlaybackState.CurrentState.Completed;
                    if (m_PlaybackQueue.Count > 0)
                    {
                        LaunchRequest(m_PlaybackQueue.Dequeue());
                    }
                    else
                    {
                        m_Idle = true;
                    }
                }
                else if (m_CurrentState.State == PlaybackState.CurrentState.TimedOut)
                {
                    //must do nothing because the abort has occurred
                    m_CurrentState.State = PlaybackState.CurrentState.Finished;
                    // The state is now Finished, so it no longer matches the TimedOut check in
                    // AbortComplete.
                    if (m_PlaybackQueue.Count > 0)
                    {
                        LaunchRequest(m_PlaybackQueue.Dequeue());
                    }
                    else
                    {
                        m_Idle = true;
                    }
                }

            }
        }

        /// <summary>
        /// A non-empty ResultInformation returns at once, without taking the lock or touching the
        /// queue.
        /// </summary>
        void AbortComplete(object sender, object args)
        {
            PhysicsResultEventArgs result = (PhysicsResultEventArgs) args;
            if (result.ResultInformation.Length != 0)
            {
                //Abort Failed, this is bad and don't know what to do
                return;
            }
            lock (m_LockObject)
            {
                // Acts only for a timed-out request; for any other state the abort result is
                // ignored.
                if (m_CurrentState.State == PlaybackState.CurrentState.TimedOut)
                {
                    // May already be null if PlaybackComplete ran first, since that handler clears
                    // the current entry whatever the state.
                    if (m_CurrentPlaybackRequest != null)
                    {
                        m_CurrentPlaybackRequest.Request.Complete -= m_PlaybackComplete;
                        m_CurrentPlaybackRequest.Request.AbortComplete -= m_AbortComplete;
                        m_CurrentPlaybackRequest = null;
                    }
                    // The timer is disposed and nulled, then the queue advances the same way as in
                    // PlaybackComplete.
                    m_RequestTimer.Dispose();
                    m_RequestTimer = null;
                    if (m_PlaybackQueue.Count > 0)
                    {
                        LaunchRequest(m_PlaybackQueue.Dequeue());
                    }
                    else
                    {
                        m_Idle = true;
                    }
                }

            }

        }

        /// <summary>
        /// Timer callback on a thread-pool thread; state is the PlaybackState captured when this
        /// request was launched. A request still running is marked TimedOut and aborted.
        /// </summary>
        void RequestTimeout(Object state)
        {
            PlaybackState info = (PlaybackState)state;
            IPhysicsRequest request = null;
            lock (m_LockObject)
            {
                // Completed, Finished or TimedOut means this timer is stale, so nothing is
                // aborted.
                if (info.State == PlaybackState.CurrentState.Running)
                {
                    info.State = PlaybackState.CurrentState.TimedOut;
                    if (m_CurrentPlaybackRequest != null)
                    {
                        // The request is copied to a local under the lock, because another thread
                        // may clear m_CurrentPlaybackRequest once the lock is released.
                        request = m_CurrentPlaybackRequest.Request;
                    }
                }
            }
            // Aborted outside the lock: AbortComplete takes the lock to release the queue.
            if (request != null)
            {
                request.Abort();
            }
        }




    }
}
