// Stand-in for the measurement engine's compatible-sources request (namespace
// Agilent.SAPhysics.CompatibleSources). Instead of scanning instrument interfaces it reads the
// bench file named by the factory's connectTo: one instrument a line, five comma-separated fields
// (manufacturer, model, interface types, serial number, VISA address), the interface types
// separated by spaces (USB, GPIB, LAN, Internal); blank lines and lines starting with # are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using Agilent.Physics;

namespace Agilent.SAPhysics.CompatibleSources
{
    /// <summary>
    /// In the order of the compatible-sources control's request combo.
    /// </summary>
    public enum CompatibleSourcesRequestType
    {
        GetList,
        ScanInterfaces,
        ValidateVisaAddress,
        ScanSources,
        ScanUsb,
        ScanGpib,
        ScanLan,
        ReleaseAll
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

    public class CompatibleSource
    {
        private string[] m_Fields;

        internal CompatibleSource(string[] fields)
        {
            m_Fields = fields;
        }

        public string Manufacturer { get { return m_Fields[0]; } }
        public string Model { get { return m_Fields[1]; } }
        public string InterfaceTypes { get { return m_Fields[2]; } }
        public string SerialNumber { get { return m_Fields[3]; } }
        public string VisaAddress { get { return m_Fields[4]; } }

        internal bool HasInterface(string interfaceType)
        {
            return Array.IndexOf(InterfaceTypes.ToUpperInvariant().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries),
                interfaceType.ToUpperInvariant()) >= 0;
        }
    }

    public class CompleteEventArgs : PhysicsResultEventArgs
    {
        private CompatibleSource[] m_CompatibleSources;

        public CompleteEventArgs(CompatibleSource[] compatibleSources, PhysicsInformation[] resultInformation)
            : base(resultInformation)
        {
            m_CompatibleSources = compatibleSources;
        }

        public CompatibleSource[] CompatibleSources
        {
            get { return m_CompatibleSources; }
        }
    }

    public class CompatibleSourcesRequest : PhysicsRequest
    {
        private CompatibleSourcesRequestType m_RequestType;
        private string m_VisaAddress = "";

        public event CompleteEventHandler Complete;

        public CompatibleSourcesRequest(PhysicsRequestFactory factory)
            : base(factory)
        {
        }

        public CompatibleSourcesRequestType RequestType
        {
            get { return m_RequestType; }
            set { m_RequestType = value; }
        }

        /// <summary>
        /// The address to validate, or for ScanInterfaces the start of the addresses to scan
        /// (for example "GPIB0"); empty scans every interface.
        /// </summary>
        public string VisaAddress
        {
            get { return m_VisaAddress; }
            set { m_VisaAddress = value ?? ""; }
        }

        protected override void Run()
        {
            List<PhysicsInformation> information = new List<PhysicsInformation>();
            List<CompatibleSource> found = new List<CompatibleSource>();
            List<CompatibleSource> bench = ReadBench(information);
            List<CompatibleSource> remembered = Factory.FoundSources;

            lock (remembered)
            {
                switch (m_RequestType)
                {
                    case CompatibleSourcesRequestType.GetList:
                        found.AddRange(remembered);
                        break;
                    case CompatibleSourcesRequestType.ReleaseAll:
                        remembered.Clear();
                        break;
                    case CompatibleSourcesRequestType.ValidateVisaAddress:
                        found = bench.FindAll(s => string.Equals(s.VisaAddress, m_VisaAddress, StringComparison.OrdinalIgnoreCase));
                        if (found.Count == 0)
                        {
                            information.Add(new PhysicsInformation(InformationType.Error,
                                "No source answers at VISA address '" + m_VisaAddress + "'"));
                        }
                        break;
                    default:
                        found = bench.FindAll(Scanned);
                        foreach (CompatibleSource source in found)
                        {
                            if (!remembered.Exists(s => s.VisaAddress == source.VisaAddress))
                            {
                                remembered.Add(source);
                            }
                        }
                        break;
                }
            }

            CompleteEventHandler handler = Complete;
            if (handler != null)
            {
                handler(this, new CompleteEventArgs(found.ToArray(), information.ToArray()));
            }
            RaiseBaseComplete(information.ToArray());
        }

        private bool Scanned(CompatibleSource source)
        {
            switch (m_RequestType)
            {
                case CompatibleSourcesRequestType.ScanSources:
                    return source.HasInterface("Internal");
                case CompatibleSourcesRequestType.ScanUsb:
                    return source.HasInterface("USB");
                case CompatibleSourcesRequestType.ScanGpib:
                    return source.HasInterface("GPIB");
                case CompatibleSourcesRequestType.ScanLan:
                    return source.HasInterface("LAN");
            }
            // ScanInterfaces: every external interface, narrowed to the given address start.
            return (source.HasInterface("USB") || source.HasInterface("GPIB") || source.HasInterface("LAN"))
                && source.VisaAddress.StartsWith(m_VisaAddress, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// An unreadable or malformed bench gives no sources and an Error.
        /// </summary>
        private List<CompatibleSource> ReadBench(List<PhysicsInformation> information)
        {
            List<CompatibleSource> bench = new List<CompatibleSource>();
            try
            {
                string[] lines = File.ReadAllLines(Factory.ConnectTo);
                for (int i = 0; i < lines.Length; i++)
                {
                    string line = lines[i].Trim();
                    if (line.Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    string[] fields = line.Split(',');
                    if (fields.Length != 5)
                    {
                        throw new InvalidDataException("line " + (i + 1) + " does not hold five fields");
                    }
                    for (int f = 0; f < fields.Length; f++)
                    {
                        fields[f] = fields[f].Trim();
                    }
                    bench.Add(new CompatibleSource(fields));
                }
            }
            catch (Exception e)
            {
                information.Add(new PhysicsInformation(InformationType.Error,
                    "Cannot read the bench '" + Factory.ConnectTo + "': " + e.Message));
                bench.Clear();
            }
            return bench;
        }
    }
}
