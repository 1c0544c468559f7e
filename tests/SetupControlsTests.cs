/*
 * Drives the sweep, save/recall, error-log and trigger controls the way a user would, then checks
 * the state each control leaves behind. It uses the Ui helpers to type into boxes, raise events,
 * click buttons and menu items, and pump the message loop. Each test shows its control in a form
 * inside a using block, so the handle exists while the control is driven and the form is disposed
 * afterwards. The save/recall tests also point the working directory at a fresh temporary folder
 * and restore it afterwards, which is why the tests run one at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Agilent.Physics;
using Agilent.SAPhysics.RealTimeSA;
using windowsTest;
using Xunit;

namespace PhysicsTestControls.Tests
{
    public class SweepControlTests
    {
        [Fact]
        public void EnteringStartAndStopCouplesCfAndSpan()
        {
            frmSweepControl sweep = new frmSweepControl();
            using (Ui.Show(sweep))
            {
                // CF 50e6 with span 10e6 puts start at 45e6 and stop at 55e6.
                sweep.CF = 50e6;
                sweep.Span = 10e6;
                int changes = 0;
                // Counts SweepChanged events; only an edit that actually changes a value should
                // raise one.
                sweep.SweepChanged += (sender, args) => changes++;
                Ui.Enter(Ui.Field<TextBox>(sweep, "StartTextBox"), "40e6");
                // Start 40e6 and stop 70e6 give CF (40+70)/2 = 55e6 and span 30e6, with one event
                // per Enter.
                Ui.Enter(Ui.Field<TextBox>(sweep, "StopTextBox"), "70e6");
                Assert.Equal(55e6, sweep.CF);
                Assert.Equal(30e6, sweep.Span);
                // The CF box shows plain Hz digits, not the exponent form that was typed.
                Assert.Equal("55000000", Ui.Field<TextBox>(sweep, "CFTextBox").Text);
                Assert.Equal(2, changes);

                // Leaving a box couples as Enter does; the same value again is no change.
                TextBox cf = Ui.Field<TextBox>(sweep, "CFTextBox");
                cf.Text = "60e6";
                // Validating the CF box keeps span 30e6, so start becomes 60e6 - 15e6 = 45e6 and
                // stop becomes 75e6.
                Ui.Raise(cf, "OnValidating", new CancelEventArgs());
                Assert.Equal(45e6, sweep.StartFreq);
                Assert.Equal(75e6, sweep.StopFreq);
                Assert.Equal(3, changes);
                // 60000000 equals the current CF and 30e6 equals the current span, so neither
                // Enter raises an event.
                Ui.Enter(cf, "60000000");
                Ui.Enter(Ui.Field<TextBox>(sweep, "SpanTextBox"), "30e6");
                Assert.Equal(3, changes);
                // Sweep time is not a frequency, yet it still counts as a sweep change.
                Ui.Enter(Ui.Field<TextBox>(sweep, "SweepTimeTextBox"), "2");
                Assert.Equal(2, sweep.SweepTime);
                Assert.Equal(4, changes);
            }
        }

        [Fact]
        public void EditsCoupleWithTheShownValuesAndTextThatIsNoNumberIsRefused()
        {
            frmSweepControl sweep = new frmSweepControl();
            using (Ui.Show(sweep))
            {
                // On the default settings start stays at 45e6, so stop 65e6 gives CF (45+65)/2 =
                // 55e6 and span 20e6.
                Ui.Enter(Ui.Field<TextBox>(sweep, "StopTextBox"), "65e6");
                Assert.Equal(45e6, sweep.StartFreq);
                Assert.Equal(55e6, sweep.CF);
                Assert.Equal(20e6, sweep.Span);

                TextBox start = Ui.Field<TextBox>(sweep, "StartTextBox");
                Ui.Enter(start, "abc");
                CancelEventArgs leaving = new CancelEventArgs();
                // Text that is not a number changes nothing on Enter, and validating cancels, so
                // focus cannot leave the box.
                Ui.Raise(start, "OnValidating", leaving);
                Assert.True(leaving.Cancel);
                // An empty sweep time is ignored too: sweep time keeps its value of 1 and start
                // keeps 45e6.
                Ui.Enter(Ui.Field<TextBox>(sweep, "SweepTimeTextBox"), "");
                Assert.Equal(45e6, sweep.StartFreq);
                Assert.Equal(1, sweep.SweepTime);
            }
        }

        [Fact]
        public void UnitsRescaleTheTextAndEnteredValuesAreReadBackInHz()
        {
            frmSweepControl sweep = new frmSweepControl();
            using (Ui.Show(sweep))
            {
                sweep.CF = 50e6;
                sweep.Span = 10e6;
                // Index 1 is MHz, so 45e6 is shown as "45" and 50e6 as "50".
                Ui.Field<ComboBox>(sweep, "UnitsComboBox").SelectedIndex = 1;
                Assert.Equal("MHz", sweep.Units);
                Assert.Equal("45", Ui.Field<TextBox>(sweep, "StartTextBox").Text);
                Assert.Equal("50", Ui.Field<TextBox>(sweep, "CFTextBox").Text);

                // The "20" typed here is read as 20 MHz. With CF held at 50e6, start becomes 40e6
                // and stop becomes 60e6, shown as "60".
                Ui.Enter(Ui.Field<TextBox>(sweep, "SpanTextBox"), "20");
                Assert.Equal(20e6, sweep.Span);
                Assert.Equal(40e6, sweep.StartFreq);
                Assert.Equal("60", Ui.Field<TextBox>(sweep, "StopTextBox").Text);

                Ui.Field<ComboBox>(sweep, "UnitsComboBox").SelectedIndex = 0;
                // With index 0, 60e6 is shown as "0.06", so that unit is 1e9 Hz.
                Assert.Equal("0.06", Ui.Field<TextBox>(sweep, "StopTextBox").Text);
            }
        }

        [Fact]
        public void TuneSetsSpanZeroAndLeavesOnlyCf()
        {
            frmSweepControl sweep = new frmSweepControl();
            using (Ui.Show(sweep))
            {
                sweep.CF = 50e6;
                sweep.Span = 10e6;
                // Tune sets span to 0, so start and stop collapse onto CF. Only the CF box stays
                // editable.
                Ui.Field<RadioButton>(sweep, "TuneRadioButton").Checked = true;
                Assert.Equal(0, sweep.Span);
                Assert.Equal(50e6, sweep.StartFreq);
                Assert.Equal(50e6, sweep.StopFreq);
                Assert.False(Ui.Field<TextBox>(sweep, "StartTextBox").Enabled);
                Assert.False(Ui.Field<TextBox>(sweep, "SpanTextBox").Enabled);
                Assert.True(Ui.Field<TextBox>(sweep, "CFTextBox").Enabled);
            }
        }
    }

    public class SaveRecallTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder.
        /// </summary>
        private string m_Directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Captured before the constructor changes the working directory, so Dispose can put it
        /// back.
        /// </summary>
        private string m_WorkingDirectory = Environment.CurrentDirectory;

        public SaveRecallTests()
        {
            Directory.CreateDirectory(m_Directory);
            // The list file is read and written in the working directory.
            Environment.CurrentDirectory = m_Directory;
        }

        public void Dispose()
        {
            // Restored before the delete, so the folder being removed is not the current
            // directory.
            Environment.CurrentDirectory = m_WorkingDirectory;
            Directory.Delete(m_Directory, true);
        }

        private static RealTimeSARequest NewRequest()
        {
            return (RealTimeSARequest)new PhysicsRequestFactory("no bench").ConstructRequest("RealTimeSA");
        }

        [Fact]
        public void SaveThenRecallRestoresTheRequestAndRemembersTheFile()
        {
            string file = Path.Combine(m_Directory, "wide.params");
            RealTimeSARequest request = NewRequest();
            frmSaveRecall control = new frmSaveRecall();
            using (Ui.Show(control))
            {
                // The name picks the list file, setups.xml in the working directory. The second
                // control reads the same file back.
                control.InitializeDropDown("setups");
                control.Request = request;
                // These are set after Request is assigned; the save writes the values the request
                // holds when the button is clicked.
                request.CenterFrequency = 1.25e9;
                request.ActiveResults = ActiveResults.Spectrogram | ActiveResults.WhiteTrace;
                control.fileComboBox.Text = file;
                control.SaveButton.PerformClick();
                // The saved file holds the centre frequency as Name=value text in Hz.
                Assert.Contains("CenterFrequency=1250000000", File.ReadAllText(file));

                request.CenterFrequency = 2e9;
                request.ActiveResults = ActiveResults.Persistence;
                // Recall reads the remembered file back into the same request, undoing both
                // changes.
                control.RecallButton.PerformClick();
                Assert.Equal(1.25e9, request.CenterFrequency);
                Assert.Equal(ActiveResults.Spectrogram | ActiveResults.WhiteTrace, request.ActiveResults);
                control.RecallButton.PerformClick();
                // Recalling the same file twice leaves one entry in the list, not a duplicate.
                Assert.Equal(1, control.fileComboBox.Items.Count);
            }

            frmSaveRecall again = new frmSaveRecall();
            using (Ui.Show(again))
            {
                again.InitializeDropDown("setups");
                Assert.Equal(1, again.fileComboBox.Items.Count);
                // A new control that loads the same list file shows the saved file as the current
                // file.
                Assert.Equal(file, again.CurrentFileName);
            }
        }

        [Fact]
        public void RecallOfAMissingFileIsReportedAndChangesNothing()
        {
            RealTimeSARequest request = NewRequest();
            frmSaveRecall control = new frmSaveRecall();
            using (Ui.Show(control))
            {
                control.InitializeDropDown("setups");
                control.Request = request;
                bool recalled = false;
                // Records whether the control raised DoRecall; a failed recall must not raise it.
                control.DoRecall += (sender, args) => recalled = true;
                control.fileComboBox.Text = Path.Combine(m_Directory, "missing.params");

                int reports = 0;
                // The failure is reported in a modal dialog whose own message loop blocks
                // PerformClick. This Forms timer ticks inside that loop, finds the dialog and
                // closes it, so the click can return.
                Timer closer = new Timer();
                closer.Interval = 50;
                closer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        if (form.Modal)
                        {
                            reports++;
                            form.Close();
                            // Closes one modal form per tick and counts it, so a second report
                            // would show up as reports == 2.
                            return;
                        }
                    }
                };
                closer.Start();
                control.RecallButton.PerformClick();
                closer.Stop();

                Assert.Equal(1, reports);
                Assert.False(recalled);
                // 50e6 is the centre frequency a new request has, so the failed recall left the
                // request untouched.
                Assert.Equal(50e6, request.CenterFrequency);
                Assert.Equal(0, control.fileComboBox.Items.Count);
                // The list file is neither written nor given the missing path.
                Assert.False(File.Exists("setups.xml"));
            }
        }
    }

    public class ErrorLogTests
    {
        private static int Offset(RichTextBox box, string text)
        {
            // Ordinal search gives the character offset of the first occurrence of the text in the
            // box.
            return box.Text.IndexOf(text, StringComparison.Ordinal);
        }

        private static int ColourOf(RichTextBox box, string text)
        {
            // Selects the exact run of text so that SelectionColor reports that run's colour.
            box.Select(Offset(box, text), text.Length);
            return box.SelectionColor.ToArgb();
        }

        [Fact]
        public void ErrorsAndWarningsGetTheirColours()
        {
            frmErrorGridControl log = new frmErrorGridControl();
            using (Ui.Show(log))
            {
                // Each entry is written as its type, a colon and the message, which is the form
                // the colour lookups below search for.
                log.Update(new PhysicsInformation[] { new PhysicsInformation(InformationType.Error, "no source"),
                    new PhysicsInformation(InformationType.Warning, "slow bus"),
                    new PhysicsInformation(InformationType.Information, "done") });
                RichTextBox box = Ui.Field<RichTextBox>(log, "ErrorTextBox");
                Assert.Equal(Color.Red.ToArgb(), ColourOf(box, "Error: no source"));
                Assert.Equal(Color.PaleVioletRed.ToArgb(), ColourOf(box, "Warning: slow bus"));
                // Information lines keep the box's normal text colour.
                Assert.Equal(box.ForeColor.ToArgb(), ColourOf(box, "Information: done"));
            }
        }

        [Fact]
        public void NextAndPreviousErrorMoveBetweenErrorsAndRegionsJump()
        {
            frmErrorGridControl log = new frmErrorGridControl();
            using (Ui.Show(log))
            {
                // Regions are added before their entries, so each region marks where its run's
                // entries begin.
                log.AddRegion("first run");
                log.Append(new PhysicsInformation[] { new PhysicsInformation(InformationType.Error, "one"),
                    new PhysicsInformation(InformationType.Information, "between") });
                log.AddRegion("second run");
                log.Append(new PhysicsInformation[] { new PhysicsInformation(InformationType.Error, "two"),
                    new PhysicsInformation(InformationType.Error, "three") });
                RichTextBox box = Ui.Field<RichTextBox>(log, "ErrorTextBox");
                ToolStripMenuItem next = Ui.Field<ToolStripMenuItem>(log, "NextError");
                ToolStripMenuItem previous = Ui.Field<ToolStripMenuItem>(log, "PreviousError");

                // From the start of the text, Next moves the caret to the first error line.
                next.PerformClick();
                Assert.Equal(Offset(box, "Error: one"), box.SelectionStart);
                next.PerformClick();
                next.PerformClick();
                next.PerformClick();
                // From "one", three Nexts go to "two", then "three", then stay on "three", because
                // Next does not wrap past the last error.
                Assert.Equal(Offset(box, "Error: three"), box.SelectionStart);
                previous.PerformClick();
                previous.PerformClick();
                previous.PerformClick();
                // Three Previous clicks go "two", "one", then stay on "one", so Previous does not
                // wrap either.
                Assert.Equal(Offset(box, "Error: one"), box.SelectionStart);

                ToolStripComboBox regions = Ui.Field<ToolStripComboBox>(log, "ErrorRegion");
                regions.SelectedIndex = 1;
                // Choosing the second region jumps to its first entry, the error "two", and the
                // combo shows that region's name.
                Assert.Equal(Offset(box, "Error: two"), box.SelectionStart);
                Assert.Equal("second run", regions.Text);

                log.Clear();
                // Clear empties the text and the region list. Next then finds no error and leaves
                // the caret at 0.
                Assert.Equal("", log.ToString());
                Assert.Equal(0, regions.Items.Count);
                next.PerformClick();
                Assert.Equal(0, box.SelectionStart);
                log.Append(new PhysicsInformation[] { new PhysicsInformation(InformationType.Information, "again"),
                    new PhysicsInformation(InformationType.Error, "four") });
                next.PerformClick();
                // Next skips the information line and lands on the new error "four".
                Assert.Equal(Offset(box, "Error: four"), box.SelectionStart);
            }
        }
    }

    public class TriggerTests
    {
        [Fact]
        public void ARunTurnsTheLabelsYellowThenGreenAndResetRestoresThem()
        {
            RealTimeSARequest request = (RealTimeSARequest)new PhysicsRequestFactory("no bench").ConstructRequest("RealTimeSA");
            TriggerUIComponent trigger = new TriggerUIComponent();
            using (Ui.Show(trigger))
            {
                // ConnectEvents subscribes the control's label updates to the request's events.
                trigger.ConnectEvents(request);
                Label arm = Ui.Field<Label>(trigger, "WaitingToArmLabel");
                Label wait = Ui.Field<Label>(trigger, "WaitingForTriggerLabel");
                Label triggered = Ui.Field<Label>(trigger, "TriggeredLabel");
                Color whileWaiting = Color.Empty;
                // Records the wait label's colour the first time the request waits for a trigger;
                // the test expects yellow while waiting.
                request.WaitForTrigger += (sender, args) =>
                {
                    if (whileWaiting.IsEmpty)
                    {
                        whileWaiting = wait.BackColor;
                    }
                };
                bool done = false;
                request.BaseComplete += (sender, args) => done = true;
                // Process runs on the engine's worker threads. Pump keeps the message loop running
                // so marshalled label updates arrive until BaseComplete fires, and returns false
                // after ten seconds.
                request.Process();
                Assert.True(Ui.Pump(() => done));

                Assert.Equal(Color.Yellow, whileWaiting);
                Assert.Equal(Color.Green, arm.BackColor);
                Assert.Equal(Color.Green, wait.BackColor);
                Assert.Equal(Color.Green, triggered.BackColor);
                Assert.Equal(Color.White, triggered.ForeColor);
                // Reset puts the back colours back to the control default and the triggered
                // label's text back to black.
                trigger.Reset();
                Assert.Equal(Control.DefaultBackColor, arm.BackColor);
                Assert.Equal(Control.DefaultBackColor, triggered.BackColor);
                Assert.Equal(Color.Black, triggered.ForeColor);

                trigger.Dispose();
                // The events' backing fields are null once Dispose has removed every handler that
                // ConnectEvents added.
                Assert.Null(Ui.Field<Delegate>(request, "Triggered"));
                Assert.Null(Ui.Field<Delegate>(request, "WaitingToArmTrigger"));
            }
        }
    }
}
