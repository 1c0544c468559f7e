/*
 * Tests drive the two compatible-sources controls through their own child controls, reached by
 * field name, using a bench file that sits beside the test binaries. Each test builds a control,
 * shows it and calls Init with a bench path. It then presses Get Sources and checks the list view
 * rows, the selected source, the error text and the selection event. The larger control is driven
 * through Get, which also sets the request type and address before clicking. The smaller control
 * only has its button clicked. An unreadable bench is made from a random temp file name.
 */
using System;
using System.IO;
using System.Windows.Forms;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    public class CompatibleSourcesTests
    {
        /// <summary>
        /// The bench file is looked up in the application base directory, so it must be copied next
        /// to the test assembly. Every test except the missing-file one passes this path to Init.
        /// </summary>
        private static readonly string Bench = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bench.txt");

        /// <summary>
        /// Picks the request type as a user does, clicks Get and waits until the result is shown.
        /// </summary>
        private static void Get(frmCompatibleSourcesControl control, int requestType, string address)
        {
            // The request type is chosen by combo index, as a user would choose it. The tests pair
            // only index 2 with a VISA address.
            Ui.Field<ComboBox>(control, "RequestTypeComboBox").SelectedIndex = requestType;
            Ui.Field<TextBox>(control, "VisaAddressTextBox").Text = address;
            Button get = Ui.Field<Button>(control, "GetSourcesButton");
            // Right after the click the button must be disabled. The second assert's condition is
            // the button becoming enabled again, which marks the request as done.
            get.PerformClick();
            Assert.False(get.Enabled);
            Assert.True(Ui.Pump(() => get.Enabled));
        }

        /// <summary>
        /// Setting Focused and Selected on the item, then processing queued window messages with
        /// Application.DoEvents, lets the list view raise its selection handling before the test
        /// reads SelectedSource.
        /// </summary>
        private static void Focus(ListView list, int row)
        {
            list.Items[row].Focused = true;
            list.Items[row].Selected = true;
            Application.DoEvents();
        }

        [Fact]
        public void ScanListsTheSourcesAndAFocusedRowIsSelected()
        {
            frmCompatibleSourcesControl control = new frmCompatibleSourcesControl();
            using (Ui.Show(control))
            {
                control.Init(Bench);
                bool selected = false;
                // The handler records args.Selected, so the test can show that OnSourceSelected
                // fired with Selected true once a row was focused.
                control.OnSourceSelected += (sender, args) => selected = args.Selected;
                Get(control, 1, "");

                ListView list = Ui.Field<ListView>(control, "CompatibleSourcesListView");
                // The bench yields three sources. Row 1 holds its VISA address in subitem 4 and
                // its model in subitem 1, and its serial number is then checked through
                // SelectedSource.
                Assert.Equal(3, list.Items.Count);
                Assert.Equal("GPIB0::19::INSTR", list.Items[1].SubItems[4].Text);
                Assert.Equal("E8257D", list.Items[1].SubItems[1].Text);
                Focus(list, 1);
                Assert.True(selected);
                Assert.Equal("US200", control.SelectedSource.SerialNumber);
                Assert.Equal("", Ui.Field<TextBox>(control, "ErrorsTextBox").Text);
            }
        }

        [Fact]
        public void TheChosenRequestTypeReachesTheEngine()
        {
            frmCompatibleSourcesControl control = new frmCompatibleSourcesControl();
            using (Ui.Show(control))
            {
                control.Init(Bench);
                ListView list = Ui.Field<ListView>(control, "CompatibleSourcesListView");
                // Types 4 and 3 each return a single source, told apart by subitem 2, so the row
                // shown proves which type reached the engine. The second Get also shows the list
                // is replaced, not appended to.
                Get(control, 4, "");
                Assert.Equal(1, list.Items.Count);
                Assert.Equal("USB LAN", list.Items[0].SubItems[2].Text);
                Get(control, 3, "");
                Assert.Equal(1, list.Items.Count);
                Assert.Equal("Internal", list.Items[0].SubItems[2].Text);
            }
        }

        [Fact]
        public void AnUnknownVisaAddressShowsItsErrorAndNoRow()
        {
            frmCompatibleSourcesControl control = new frmCompatibleSourcesControl();
            using (Ui.Show(control))
            {
                control.Init(Bench);
                ListView list = Ui.Field<ListView>(control, "CompatibleSourcesListView");
                Get(control, 1, "");
                // A row is focused first, so the test can show that a failed request clears
                // SelectedSource as well as the list.
                Focus(list, 0);
                Get(control, 2, "GPIB0::7::INSTR");

                Assert.Equal(0, list.Items.Count);
                Assert.Null(control.SelectedSource);
                Assert.Contains("Error: ", Ui.Field<TextBox>(control, "ErrorsTextBox").Text);
                Assert.Contains("GPIB0::7::INSTR", Ui.Field<TextBox>(control, "ErrorsTextBox").Text);
                // The error also makes the control switch tabControl1 to index 1.
                Assert.Equal(1, Ui.Field<TabControl>(control, "tabControl1").SelectedIndex);
            }
        }

        [Fact]
        public void ConnectedSourcesScanFillsTheListAndSelects()
        {
            frmCompatibleSourcesControlSmall control = new frmCompatibleSourcesControlSmall();
            using (Ui.Show(control))
            {
                control.Init(Bench);
                ListView list = Ui.Field<ListView>(control, "CompatibleSourcesListView");
                // The small control is driven by its button alone, and the end of the scan is
                // judged by the list reaching three rows rather than by the button's state.
                Ui.Field<Button>(control, "GetSourcesButton").PerformClick();
                Assert.True(Ui.Pump(() => list.Items.Count == 3));
                Focus(list, 2);
                Assert.Equal("N5171B", control.SelectedSource.Model);
                Assert.Equal("", control.Errors);
            }
        }

        [Fact]
        public void AnUnreadableBenchShowsItsErrorInBothControls()
        {
            // A GUID file name in the temp folder gives a path that almost certainly does not
            // exist, so Init gets a bench it cannot read.
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            frmCompatibleSourcesControlSmall small = new frmCompatibleSourcesControlSmall();
            using (Ui.Show(small))
            {
                small.Init(missing);
                Ui.Field<Button>(small, "GetSourcesButton").PerformClick();
                // The small control reports the failure through Errors, the message must contain
                // the missing path, and no rows are added.
                Assert.True(Ui.Pump(() => small.Errors.Length > 0));
                Assert.Contains(missing, small.Errors);
                Assert.Equal(0, Ui.Field<ListView>(small, "CompatibleSourcesListView").Items.Count);
            }
            frmCompatibleSourcesControl control = new frmCompatibleSourcesControl();
            using (Ui.Show(control))
            {
                control.Init(missing);
                Get(control, 1, "");
                // The large control prefixes its error text with "Error: ", the same prefix the
                // unknown-address test looks for.
                Assert.StartsWith("Error: ", Ui.Field<TextBox>(control, "ErrorsTextBox").Text);
            }
        }
    }
}
