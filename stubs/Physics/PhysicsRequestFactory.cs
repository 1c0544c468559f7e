// Stand-in for the measurement engine's request factory (namespace Agilent.Physics). connectTo
// names the "bench": a text file listing the instruments the engine reaches. The factory holds
// the engine state its requests share: the sources earlier scans found and the capture memory.
using System;
using System.Collections.Generic;
using Agilent.SAPhysics.CapturePlayback;
using Agilent.SAPhysics.CompatibleSources;
using Agilent.SAPhysics.RealTimeSA;

namespace Agilent.Physics
{
    public class PhysicsRequestFactory
    {
        private string m_ConnectTo;
        private List<CompatibleSource> m_FoundSources = new List<CompatibleSource>();
        private CaptureMemory m_Captures = new CaptureMemory();

        public PhysicsRequestFactory(string connectTo)
        {
            m_ConnectTo = connectTo;
        }

        public PhysicsRequest ConstructRequest(string requestName)
        {
            switch (requestName)
            {
                case "CompatibleSources":
                    return new CompatibleSourcesRequest(this);
                case "CapturePlayback":
                    return new CapturePlaybackRequest(this);
                case "RealTimeSA":
                    return new RealTimeSARequest(this);
            }
            throw new ArgumentException("The engine has no request named '" + requestName + "'", "requestName");
        }

        internal string ConnectTo
        {
            get { return m_ConnectTo; }
        }

        /// <summary>
        /// What the scans found so far, for GetList; lock it while reading or writing.
        /// </summary>
        internal List<CompatibleSource> FoundSources
        {
            get { return m_FoundSources; }
        }

        internal CaptureMemory Captures
        {
            get { return m_Captures; }
        }
    }
}
