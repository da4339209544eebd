/*
 * Shows texts in a borderless window placed exactly on Area, so a test can capture that rectangle
 * from the screen. The constructor paints the window before it returns, and Dispose closes it and
 * pumps its messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Tests.OCR340Library
{
    // A borderless window at a fixed place on the Xvfb screen that shows texts side by side, as a cashier program shows its amount.
    sealed class ScreenText : IDisposable
    {
        public static readonly Rectangle Area = new Rectangle(900, 700, 320, 60);
        readonly Form form;

        public ScreenText(Color back, params object[] textsAndColors)
        {
            form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false,
                Bounds = Area, BackColor = back };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(10, 8, 0, 0) };
            // The arguments must alternate a string and a Color. An empty list gives a window with
            // no text.
            for (int i = 0; i < textsAndColors.Length; i += 2)
                panel.Controls.Add(new Label { AutoSize = true, Text = (string)textsAndColors[i], ForeColor = (Color)textsAndColors[i + 1],
                    Font = new Font("DejaVu Sans", 24, FontStyle.Bold) });
            form.Controls.Add(panel);
            form.Show();
            // Twenty rounds of refreshing and pumping, 10 ms apart (about 200 ms), give the labels
            // time to be painted before a test reads the screen.
            for (int i = 0; i < 20; i++)
            {
                form.Refresh();
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
            Application.DoEvents();
        }
    }
}
