using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The controls share WinForms' global state (message loop, current directory), so the tests run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhysicsTestControls.Tests
{
    /// <summary>
    /// Helpers to drive the controls as a user and the engine's worker threads do.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// Shows the control in a form, so its handle exists and marshalled calls arrive.
        /// </summary>
        public static Form Show(Control control)
        {
            Form form = new Form();
            form.ClientSize = control.Size;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Runs the message loop until done() holds or ten seconds pass.
        /// </summary>
        public static bool Pump(Func<bool> done, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!done())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Raises a control's event the way WinForms does, through its protected On method.
        /// </summary>
        public static void Raise(object control, string onMethod, EventArgs args)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                null, new Type[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Types text into a box and presses Enter.
        /// </summary>
        public static void Enter(TextBox box, string text)
        {
            box.Text = text;
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
        }
    }
}
