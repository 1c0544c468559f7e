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
    public partial class frmCompatibleSourcesControl
      : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Signature used to marshal a request result onto the UI thread through BeginInvoke.
        /// </summary>
        private delegate void UpdateUiDelegate(PhysicsResultEventArgs result);

        #region Member Data
        private CompatibleSourcesRequest m_CompatibleSourcesRequest = null;
        private PhysicsRequestFactory    m_requestFactory = null;
        private bool                     m_ScanOnly = false;
        /// <summary>
        /// Index of the row currently painted as selected, or -1 when none is, so the next
        /// selection change can restore its colours.
        /// </summary>
        private int                      m_SelectedIndex = -1;
        private CompatibleSource         m_SelectedSource = null;
        /// <summary>
        /// Parallel to the list view rows: row i shows m_CompatibleSources[i], so both must be
        /// refilled together.
        /// </summary>
        private CompatibleSource[]       m_CompatibleSources = null;
        #endregion


        #region Construction
        public frmCompatibleSourcesControl()
        {
            InitializeComponent();
            // Starting on the first entry makes the request default to a plain list; this runs
            // before Init, so the combo handler returns early and the request type is only applied
            // on the button click.
            RequestTypeComboBox.SelectedIndex = 0;
        }
        #endregion

        public delegate void SourceSelected( object sender, SourceSelectedEventArgs args );
        public event SourceSelected OnSourceSelected;

        /// <summary>
        /// Must be called before any button click or text change, since those handlers use the
        /// request without a null check; connectTo is passed straight to the request factory.
        /// </summary>
        public void Init(string connectTo)
        {
            m_requestFactory = new PhysicsRequestFactory(connectTo);
            // The "as" cast yields null if the factory returns another request type, and the event
            // wiring below would then throw.
            m_CompatibleSourcesRequest = m_requestFactory.ConstructRequest("CompatibleSources") as CompatibleSourcesRequest;

            //Event handler for Completed event. Update UI when this fires
            m_CompatibleSourcesRequest.Complete += Agilent.SAPhysics.CompatibleSources.EventShim.Create(new Agilent.SAPhysics.CompatibleSources.CompleteEventHandler(Completed));
            // Attach to the BaseComplete event of this physics request so that result information will be handled.
            m_CompatibleSourcesRequest.BaseComplete += Agilent.Physics.PhysicsResultShim.Create(new Agilent.Physics.BaseCompleteEventHandler(BaseCompleted));
        }

        /// <summary>
        /// Turning this on forces "Scan Interfaces" and locks the combo so the host cannot pick
        /// another request; turning it off unlocks the combo but keeps the current choice.
        /// </summary>
        public bool ScanOnly
        {
            get {return m_ScanOnly;}
            set
            {
                m_ScanOnly = value;
                if (m_ScanOnly)
                {
                    RequestTypeComboBox.SelectedIndex = 1;
                    RequestTypeComboBox.Enabled = false;
                }
                else
                {
                    RequestTypeComboBox.Enabled = true;
                }
            }
        }

        public CompatibleSource SelectedSource
        {
            get { return m_SelectedSource; }
        }

        #region Private helper methods

        /// <summary>
        /// Update this control with information obtained from the engine.
        /// </summary>
        /// <param name="errors">Result information</param>
        private void UpdateErrors(PhysicsInformation[] errors)
        {
            // Replaces the whole error text, unlike AppendErrors; a null array leaves the previous
            // text in place.
            StringBuilder info = new StringBuilder();

            if (errors == null)
                return;

            foreach (PhysicsInformation err in errors)
            {
                info.Append( err.ToString() );
                info.Append( Environment.NewLine );
            }

            ErrorsTextBox.Text = info.ToString();
        }

        private void AppendErrors(PhysicsInformation[] errors)
        {
            StringBuilder info = new StringBuilder();

            if (errors == null)
                return;

            foreach (PhysicsInformation err in errors)
            {
                info.Append( err.ToString() );
                info.Append( Environment.NewLine );
            }

            // Only a non-empty array adds text, so an empty result adds no blank line to the box.
            if (errors.Length > 0)
            {
                ErrorsTextBox.Text += info.ToString();
                ErrorsTextBox.Text += Environment.NewLine;
            }
        }

        private void ClearErrors()
        {
            ErrorsTextBox.Text = "";
        }

        /// <summary>
        /// Shows a result on the UI thread. A CompleteEventArgs refills the sources and the rows
        /// together and clears the selection; the result information replaces the error text and
        /// brings the errors tab forward when there is any; the Get button is enabled again.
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
            if (result.ResultInformation.Length > 0)
            {
                tabControl1.SelectedTab = tabPage2;
            }
            GetSourcesButton.Enabled = true;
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
            // Assumes args is a PhysicsResultEventArgs; any other type makes rea null and the
            // Length check throws.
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
            // BeginInvoke throws if the control handle is not created or already destroyed, for
            // example after the host closes; the result is then dropped silently.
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
            // The button stays disabled while the request runs and is not re-enabled here, so it
            // must be re-enabled when the result is handled.
            GetSourcesButton.Enabled = false;

            CompatibleSourcesListView.Items.Clear();

            // Hosts are told first that nothing is selected, because the rows they may hold are
            // being cleared.
            if (OnSourceSelected != null)
                OnSourceSelected(this, new SourceSelectedEventArgs(false));
            
            // Casting the combo index assumes the combo entries follow the enum's order; the
            // explicit mapping in RequestTypeComboBox_SelectedIndexChanged is overwritten here.
            m_CompatibleSourcesRequest.RequestType = (CompatibleSourcesRequestType)RequestTypeComboBox.SelectedIndex;
            m_CompatibleSourcesRequest.Process();
        }

        private void CompatibleSourcesListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Restores default colours on the previous row before the new one is read; the index
            // must still be valid for the current rows.
            if (m_SelectedIndex > -1)
            {
                CompatibleSourcesListView.Items[m_SelectedIndex].BackColor = System.Drawing.SystemColors.Window;
                CompatibleSourcesListView.Items[m_SelectedIndex].ForeColor = System.Drawing.SystemColors.WindowText;
            }

            // FocusedItem is used instead of SelectedItems; with no focused item IndexOf gives -1
            // and the selection is cleared.
            ListViewItem lvi = CompatibleSourcesListView.FocusedItem;
            m_SelectedIndex = CompatibleSourcesListView.Items.IndexOf(lvi);

            if (m_SelectedIndex > -1)
            {
                CompatibleSourcesListView.Items[m_SelectedIndex].BackColor = System.Drawing.SystemColors.Highlight;
                CompatibleSourcesListView.Items[m_SelectedIndex].ForeColor = System.Drawing.SystemColors.HighlightText;

                // Relies on m_CompatibleSources matching the rows one to one, with the same order
                // and count.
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

        private void VisaAddressTextBox_TextChanged(object sender, System.EventArgs e)
        {
            // Every keystroke copies the text into the request, which must already exist through
            // Init.
            m_CompatibleSourcesRequest.VisaAddress = VisaAddressTextBox.Text;
        }
        #endregion

        private void RequestTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Before Init there is no request to set, so index changes are ignored.
            if (m_CompatibleSourcesRequest == null)
                return;

            // Cases 4 to 6 come out of order but still match the combo list: 4 USB, 5 GPIB, 6 LAN.
            // Only "Scan Interfaces" and "Validate VISA Address" accept an address.
            switch (RequestTypeComboBox.SelectedIndex)
            {
                case 0:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.GetList;
                    VisaAddressTextBox.Enabled = false;
                    break;
                case 1:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ScanInterfaces;
                    VisaAddressTextBox.Enabled = true;
                    break;
                case 2:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ValidateVisaAddress;
                    VisaAddressTextBox.Enabled = true;
                    break;
                case 3:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ScanSources;
                    VisaAddressTextBox.Enabled = false;
                    break;
                case 6:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ScanLan;
                    VisaAddressTextBox.Enabled = false;
                    break;
                case 5:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ScanGpib;
                    VisaAddressTextBox.Enabled = false;
                    break;
                case 4:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ScanUsb;
                    VisaAddressTextBox.Enabled = false;
                    break;
                case 7:
                    m_CompatibleSourcesRequest.RequestType = CompatibleSourcesRequestType.ReleaseAll;
                    VisaAddressTextBox.Enabled = false;
                    break;
            }            
        }
    }

    /// <summary>
    /// Carries only whether a source is now selected; hosts read the source itself from
    /// SelectedSource.
    /// </summary>
    public class SourceSelectedEventArgs : EventArgs
    {
        #region Members
        bool m_Selected;
        #endregion

        public SourceSelectedEventArgs(bool sourceSelected)
        {
          m_Selected = sourceSelected;
        }

        public bool Selected
        {
          get {return m_Selected;}
        }
    }
}
