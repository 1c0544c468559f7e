using System;
using System.Text;
using Agilent.Physics;
using Agilent.SAPhysics;
using Agilent.SAPhysics.CompatibleSources;
using System.Windows.Forms;
using System.Diagnostics;

namespace windowsTest
{
    /// <summary>
    /// Summary description for CompatibleSourcesControl.
    /// </summary>
    public partial class frmCompatibleSourcesControlSmall
      : System.Windows.Forms.UserControl
    {
        private delegate void UpdateUiDelegate(PhysicsResultEventArgs result);

        #region Member Data
        private CompatibleSourcesRequest m_CompatibleSourcesRequest = null;
        private PhysicsRequestFactory    m_requestFactory = null;
        /// <summary>
        /// Index of the row painted as selected, or -1 when none is.
        /// </summary>
        private int                      m_SelectedIndex = -1;
        private CompatibleSource         m_SelectedSource = null;
        private string                   m_Errors = string.Empty;
        /// <summary>
        /// Row i of the list view shows m_CompatibleSources[i]; both must be refilled together.
        /// </summary>
        private CompatibleSource[]       m_CompatibleSources = null;
        #endregion


        #region Construction
        public frmCompatibleSourcesControlSmall()
        {
            InitializeComponent();
        }
        #endregion

        public delegate void SourceSelected( object sender, SourceSelectedEventArgs args );
        public event SourceSelected OnSourceSelected;

        /// <summary>
        /// Must be called before the scan button is used, since the click handler uses the request
        /// without a null check.
        /// </summary>
        public void Init(string connectTo)
        {
            m_requestFactory = new PhysicsRequestFactory(connectTo);
            m_CompatibleSourcesRequest = m_requestFactory.ConstructRequest("CompatibleSources") as CompatibleSourcesRequest;

            //Event handler for Completed event. Update UI when this fires
            m_CompatibleSourcesRequest.Complete += Agilent.SAPhysics.CompatibleSources.EventShim.Create(new Agilent.SAPhysics.CompatibleSources.CompleteEventHandler(Completed));
            // Attach to the BaseComplete event of this physics request so that result information will be handled.
            m_CompatibleSourcesRequest.BaseComplete += Agilent.Physics.PhysicsResultShim.Create(new Agilent.Physics.BaseCompleteEventHandler(BaseCompleted));
        }

        public CompatibleSource SelectedSource
        {
            get { return m_SelectedSource; }
        }

        /// <summary>
        /// Holds the text of the last error report in place of a text box; it stays empty until a
        /// result carries information.
        /// </summary>
        public string Errors
        {
            get { return m_Errors; }
        }
        #region Private helper methods

        /// <summary>
        /// Update this control with information obtained from the engine.
        /// </summary>
        /// <param name="errors">Result information</param>
        private void UpdateErrors(PhysicsInformation[] errors)
        {
            StringBuilder info = new StringBuilder();

            if (errors == null)
                return;

            foreach (PhysicsInformation err in errors)
            {
                info.Append( err.ToString() );
                info.Append( Environment.NewLine );
            }
            // Replaces the earlier report instead of appending; a null array keeps the previous
            // text.
            m_Errors = info.ToString();
        }

        /// <summary>
        /// Shows a result on the UI thread. A CompleteEventArgs refills the sources and the rows
        /// together and clears the selection; the result information becomes the Errors text.
        /// </summary>
        private void UpdateUi(PhysicsResultEventArgs result)
        {
            CompleteEventArgs complete = result as CompleteEventArgs;
            if (complete != null)
            {
                // The selection is dropped before the rows, so a selection change raised while
                // clearing does not look up a row that is gone.
                m_SelectedIndex = -1;
                m_SelectedSource = null;
                m_CompatibleSources = complete.CompatibleSources;
                CompatibleSourcesListView.Items.Clear();
                foreach (CompatibleSource source in m_CompatibleSources)
                {
                    CompatibleSourcesListView.Items.Add(new ListViewItem(new string[] { source.Manufacturer,
                        source.Model, source.InterfaceTypes, source.SerialNumber, source.VisaAddress }));
                }
            }
            UpdateErrors(result.ResultInformation);
        }

        #endregion
        #region CompatibleSources Request event handlers

        /// <summary>
        /// This event handler is called whenever results are returned from the physics process such
        /// as exceptions and compatible source information.
        /// The result information is marshalled to the UI thread before being used.
        /// </summary>
        /// <param name="sender">Physics request object</param>
        /// <param name="args">PhysicsResult event args</param>
        private void BaseCompleted(object sender, object args)
        {
            // A non-PhysicsResultEventArgs argument leaves rea null and the Length check throws.
            PhysicsResultEventArgs rea = args as PhysicsResultEventArgs;

            //Check if there is any ResultInformation available to handle within the PhysicsResultEventArgs.
            if (rea.ResultInformation.Length > 0)
            {
                UpdateUiDelegate updateUi = new UpdateUiDelegate(this.UpdateUi);

                // Always call back to the UI thread to update form
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(updateUi, new object[] { args });
                }
                else
                {
                    this.UpdateUi(rea);
                }
            }
        }

        /// <summary>
        /// Complete handler
        /// Uses asynchronous invokation to marshal to GUI thread and then
        /// performs its updates
        /// </summary>
        private void Completed(object sender, object args)
        {
            // BeginInvoke fails when the control handle is missing or destroyed; such results are
            // dropped silently.
            try
            {
                UpdateUiDelegate updateUi = new UpdateUiDelegate(this.UpdateUi);
                this.BeginInvoke(updateUi, new object[] { args });
            }
            catch { }            
        }

        #endregion CompatibleSources Request event handlers

        #region Event handlers
        private void GetSourcesButton_Click(object sender, System.EventArgs e)
        {
            GetSourcesButton.Enabled = false;

            CompatibleSourcesListView.Items.Clear();

            if (OnSourceSelected != null)
                OnSourceSelected(this, new SourceSelectedEventArgs(false));
            
            // This panel always scans interfaces and never offers other request types; the VISA
            // address is left as it is on the request.
            m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ScanInterfaces;
            m_CompatibleSourcesRequest.Process();

            // Re-enabled straight after Process returns, so the button may be active again before
            // the result arrives.
            GetSourcesButton.Enabled = true;
        }

        private void CompatibleSourcesListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (m_SelectedIndex > -1)
            {
                CompatibleSourcesListView.Items[m_SelectedIndex].BackColor = System.Drawing.SystemColors.Window;
                CompatibleSourcesListView.Items[m_SelectedIndex].ForeColor = System.Drawing.SystemColors.WindowText;
            }

            // With no focused item IndexOf returns -1, which clears the selection and tells the
            // host so.
            ListViewItem lvi = CompatibleSourcesListView.FocusedItem;
            m_SelectedIndex = CompatibleSourcesListView.Items.IndexOf(lvi);

            if (m_SelectedIndex > -1)
            {
                CompatibleSourcesListView.Items[m_SelectedIndex].BackColor = System.Drawing.SystemColors.Highlight;
                CompatibleSourcesListView.Items[m_SelectedIndex].ForeColor = System.Drawing.SystemColors.HighlightText;

                // Assumes m_CompatibleSources still matches the rows in order and count.
                m_SelectedSource = m_CompatibleSources[m_SelectedIndex];
                if (OnSourceSelected != null)
                  OnSourceSelected(this, new SourceSelectedEventArgs(true));
            }
            else
            {
                m_SelectedSource = null;
                if (OnSourceSelected != null)
                    OnSourceSelected(this, new SourceSelectedEventArgs(false));
            }

        }
        #endregion
    }

    /// <summary>
    /// This type exists alongside SourceSelectedEventArgs, but the event in this class is raised
    /// with SourceSelectedEventArgs.
    /// </summary>
    public class SourceSelectedSmallEventArgs : EventArgs
    {
        bool m_Selected;

        public SourceSelectedSmallEventArgs(bool sourceSelected)
        {
          m_Selected = sourceSelected;
        }

        public bool Selected
        {
          get {return m_Selected;}
        }
    }
}
