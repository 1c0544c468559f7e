// Stand-in for the measurement engine's request layer (namespace Agilent.Physics). The real engine
// is a server process that commands instruments and cannot be had here; this plain in-process
// replacement keeps its own small state, and every request raises its events on a worker thread
// after Process() has returned, as results arrive from the engine's process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Agilent.Physics
{
    public enum InformationType
    {
        Error,
        Warning,
        Information
    }

    /// <summary>
    /// One message of a request's result information.
    /// </summary>
    public class PhysicsInformation
    {
        private InformationType m_Severity;
        private string m_Message;

        public PhysicsInformation(InformationType severity, string message)
        {
            m_Severity = severity;
            m_Message = message;
        }

        public InformationType Severity
        {
            get { return m_Severity; }
        }

        public override string ToString()
        {
            return m_Severity + ": " + m_Message;
        }
    }

    public class PhysicsResultEventArgs : EventArgs
    {
        private PhysicsInformation[] m_ResultInformation;

        public PhysicsResultEventArgs(PhysicsInformation[] resultInformation)
        {
            m_ResultInformation = resultInformation;
        }

        /// <summary>
        /// Never null; empty when the request had nothing to report.
        /// </summary>
        public PhysicsInformation[] ResultInformation
        {
            get { return m_ResultInformation; }
        }
    }

    public delegate void BaseCompleteEventHandler(object sender, object args);
    public delegate void AbortCompleteEventHandler(object sender, object args);

    /// <summary>
    /// The engine wraps client handlers so they can be called from its process; in-process there
    /// is nothing to marshal, so the handler itself is handed back.
    /// </summary>
    public static class PhysicsResultShim
    {
        public static BaseCompleteEventHandler Create(BaseCompleteEventHandler handler)
        {
            return handler;
        }

        public static AbortCompleteEventHandler Create(AbortCompleteEventHandler handler)
        {
            return handler;
        }
    }

    public interface IPhysicsRequest
    {
        void Process();
        void Abort();
    }

    public abstract class PhysicsRequest : IPhysicsRequest
    {
        private const string SettingsHeader = "PhysicsRequest settings: ";
        private PhysicsRequestFactory m_Factory;
        private Guid m_RequestID = Guid.NewGuid();

        public event BaseCompleteEventHandler BaseComplete;
        public event AbortCompleteEventHandler AbortComplete;

        protected PhysicsRequest(PhysicsRequestFactory factory)
        {
            m_Factory = factory;
        }

        public Guid RequestID
        {
            get { return m_RequestID; }
            set { m_RequestID = value; }
        }

        protected PhysicsRequestFactory Factory
        {
            get { return m_Factory; }
        }

        /// <summary>
        /// Starts the request on a worker thread and returns at once; the results follow as events.
        /// </summary>
        public virtual void Process()
        {
            Thread worker = new Thread(Run);
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// The stand-in's requests finish on their own, so there is no work left to stop; the
        /// abort is confirmed with empty result information, which means it succeeded.
        /// </summary>
        public void Abort()
        {
            Thread worker = new Thread(delegate()
            {
                AbortCompleteEventHandler handler = AbortComplete;
                if (handler != null)
                {
                    handler(this, new PhysicsResultEventArgs(new PhysicsInformation[0]));
                }
            });
            worker.IsBackground = true;
            worker.Start();
        }

        /// <summary>
        /// Does the request's work and raises its events; runs on the worker thread.
        /// </summary>
        protected abstract void Run();

        protected void RaiseBaseComplete(PhysicsInformation[] resultInformation)
        {
            BaseCompleteEventHandler handler = BaseComplete;
            if (handler != null)
            {
                handler(this, new PhysicsResultEventArgs(resultInformation));
            }
        }

        /// <summary>
        /// Writes the request's settings, its public read-write properties of plain types, one
        /// "Name=Value" line each under a header naming the request type.
        /// </summary>
        public void Save(string path)
        {
            StringBuilder file = new StringBuilder();
            file.AppendLine(SettingsHeader + GetType().Name);
            foreach (PropertyInfo setting in Settings())
            {
                object value = setting.GetValue(this, null);
                string text = (value is double) ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(value, CultureInfo.InvariantCulture);
                file.AppendLine(setting.Name + "=" + text);
            }
            File.WriteAllText(path, file.ToString());
        }

        /// <summary>
        /// Reads back a file written by Save for this request type; any other file throws.
        /// </summary>
        public void Recall(string path)
        {
            string[] lines = File.ReadAllLines(path);
            if (lines.Length == 0 || lines[0] != SettingsHeader + GetType().Name)
            {
                throw new InvalidDataException(path + " holds no " + GetType().Name + " settings");
            }
            List<PropertyInfo> settings = Settings();
            for (int i = 1; i < lines.Length; i++)
            {
                int separator = lines[i].IndexOf('=');
                PropertyInfo setting = (separator < 0) ? null : settings.Find(p => p.Name == lines[i].Substring(0, separator));
                if (setting == null)
                {
                    throw new InvalidDataException(path + " line " + (i + 1) + " is not a setting of " + GetType().Name);
                }
                string text = lines[i].Substring(separator + 1);
                Type type = setting.PropertyType;
                object value;
                if (type.IsEnum)
                {
                    value = Enum.Parse(type, text);
                }
                else if (type == typeof(Guid))
                {
                    value = new Guid(text);
                }
                else
                {
                    value = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                }
                setting.SetValue(this, value, null);
            }
        }

        private List<PropertyInfo> Settings()
        {
            List<PropertyInfo> settings = new List<PropertyInfo>();
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type type = p.PropertyType;
                bool plain = type.IsPrimitive || type.IsEnum || type == typeof(Guid) || type == typeof(string);
                if (plain && p.CanRead && p.CanWrite && p.DeclaringType != typeof(PhysicsRequest))
                {
                    settings.Add(p);
                }
            }
            return settings;
        }
    }
}
