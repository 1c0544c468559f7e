using System;
using Agilent.SAPhysics;
using Agilent.SAPhysics.CapturePlayback;
using Agilent.SAPhysics.CSAAnalysis;
using Agilent.Physics;

namespace windowsTest
{
    /// <summary>
    /// Utility class that manages when an expose callback function is made.  This extracts a scan (of
    /// the appropriate type) from the PlaybackResult object and passes it to an expose callback function
    /// on this class.
    /// </summary>
    public class ExposeScanHandler : IDisposable
    {
        private uint                              m_ScreenPosition;
        private uint                              m_NumberOfScans;
        private CapturePlaybackRequest            m_Request;
        private CompleteEventHandler              m_PlaybackHandler;
        private BaseCompleteEventHandler          m_BaseCompleteEventHandler;
        private System.Threading.AutoResetEvent   m_ScanAvailable;
        private ExposeHandler                     m_Handler;

        /// <summary>
        /// Constructs an instance of a ExposeScanHandler from a CSA Request.
        /// </summary>
        /// <param name="request">A CSA Request object to use for expose events.</param>
        /// <param name="screenPositionIn">The number of scans provided by the screen.</param>
        /// <param name="numberOfScansIn">The number of scans requested by the algorithm.</param>
        public ExposeScanHandler(CapturePlaybackRequest request, uint screenPositionIn, uint numberOfScansIn)
        {
            // screenPositionIn and numberOfScansIn are stored unchanged and passed back to every
            // expose callback.
            m_ScreenPosition = screenPositionIn;
            m_NumberOfScans = numberOfScansIn;
            m_Request = request;
            // Both handlers go through shims before subscribing, and Dispose removes these same
            // wrapped instances, so the wrapped delegates must be kept in fields rather than
            // re-created.
            m_PlaybackHandler = EventShim.Create(new CompleteEventHandler(this.PlaybackHandler));
            m_BaseCompleteEventHandler = PhysicsResultShim.Create(new BaseCompleteEventHandler(this.BaseCompleted));
            request.Complete += m_PlaybackHandler;
            request.BaseComplete += m_BaseCompleteEventHandler;
            // Starts unsignalled, so the first WaitForScan blocks until a Complete or BaseComplete
            // event arrives.
            m_ScanAvailable = new System.Threading.AutoResetEvent(false);
        }

        public delegate void ExposeHandler(CompleteEventArgs eventArgs, uint screenPosition, uint numberOfScans);

        /// <summary>
        /// Sets the callback handler for when to call into the event handler.
        /// </summary>
        public ExposeHandler OnExpose
        {
            set
            {
                m_Handler = value;
            }
        }
        /// <summary>
        /// Call this function to wait for a scan to be completed
        /// </summary>
        public void WaitForScan()
        {
            // Blocks with no timeout; if no completion event is ever raised, this never returns.
            m_ScanAvailable.WaitOne();
        }

        private void PlaybackHandler(Object sender, Object args)
        {
            // With no callback set, a Complete event does not release the waiter; only
            // BaseComplete can then wake WaitForScan.
            if (m_Handler != null)
            {
                m_Handler((CompleteEventArgs)args, m_ScreenPosition, m_NumberOfScans);
                // Set only after the callback returns, so a waiter resumes once the scan has been
                // handed over.
                m_ScanAvailable.Set();
            }
        }
        private void BaseCompleted(object sender, object args)
        {
            // Releases a waiter even when no expose callback runs for this completion.
            m_ScanAvailable.Set();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the same shim-wrapped delegates that the constructor added.
                m_Request.Complete -= m_PlaybackHandler;
                m_Request.BaseComplete -= m_BaseCompleteEventHandler;
            }
        }
    }
}
