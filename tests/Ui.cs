using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Windows Forms keeps its timers and windows per thread: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CloudToolkitN6.Tests
{
    /// <summary>
    /// Sends a control the events that Windows Forms would send it, and reads what it paints.
    /// </summary>
    static class Ui
    {
        public static void Raise(Control control, string onEvent, EventArgs args = null)
        {
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { args ?? EventArgs.Empty });
        }

        public static void Press(Control control, string onEvent)
        {
            Raise(control, onEvent, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
        }

        public static Bitmap Snapshot(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        /// <summary>Runs the message loop, with its timers, until done returns true or the time is up.</summary>
        public static void PumpUntil(Func<bool> done, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static Form FormWith(Control control, Icon icon = null)
        {
            Form form = new Form { BackColor = Color.White };
            if (icon != null) form.Icon = icon;
            form.Controls.Add(control);
            return form;
        }
    }
}
