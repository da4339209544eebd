/*
 * Hosts controls on a 400 x 300 topmost borderless form at (40, 40) and pumps 150 ms so they are
 * painted. It gives two ways to get pixels: Capture copies the screen, so it shows what was last
 * painted there, and Draw renders the control into a bitmap through DrawToBitmap. Tests create it
 * in a using block, because Dispose closes and disposes the form and then pumps once more.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Tests.CCWin
{
    // A small borderless window on top of the Xvfb screen, away from the screen-OCR area, that shows the controls under test;
    // mouse input goes through the controls' own On* handlers, and pixels are read back from the screen.
    sealed class Shown : IDisposable
    {
        public readonly Form Form;

        public Shown(params Control[] controls)
        {
            Form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false,
                TopMost = true, Bounds = new Rectangle(40, 40, 400, 300), BackColor = Color.White };
            Form.Controls.AddRange(controls);
            Form.Show();
            Pump(150);
        }

        /// <summary>
        /// Runs DoEvents in 10 ms steps until the time is up, always at least once even for 0 ms,
        /// so timers and repaints get a chance to run.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            } while (DateTime.Now < end);
        }

        public static Bitmap Capture(Control control)
        {
            Bitmap b = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(b))
                g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, b.Size);
            return b;
        }

        /// <summary>
        /// Captures the whole control in order to read one pixel; x and y are relative to the
        /// control's top left.
        /// </summary>
        public static Color Pixel(Control control, int x, int y)
        {
            using (Bitmap b = Capture(control))
                return b.GetPixel(x, y);
        }

        public static Bitmap Draw(Control control)
        {
            Bitmap b = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
            return b;
        }

        // Raises OnMouseDown/OnMouseMove/OnMouseUp/OnMouseEnter/OnMouseLeave as Windows would.
        public static void Mouse(Control control, string what, int x = 0, int y = 0)
        {
            // Enter and Leave take plain EventArgs; every other kind gets a single left-button
            // event at (x, y).
            object e = what == "Enter" || what == "Leave" ? EventArgs.Empty : (object)new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            Invoke(control, "OnMouse" + what, e);
        }

        public static void Click(Control control, int x, int y)
        {
            Mouse(control, "Down", x, y);
            Mouse(control, "Up", x, y);
        }

        public static object Invoke(object target, string method, params object[] args)
        {
            // The method is looked up on the runtime type, public or not, so an override in a
            // derived control is the one invoked.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
