/*
 * Drives the screen-capture form end to end, and also checks the image-process box's selection
 * rules on their own. Each capture test builds a FrmCapture and gives Run a list of steps, which
 * its 30 ms timer calls one per tick inside Application.Run. The helpers Field, Call, Mouse, Drag,
 * Press and Hook read the form's private fields and call its protected handlers by reflection.
 * Hook feeds Win32 mouse messages straight to the form's mouse hook, which enables the disabled
 * form and starts or ends a capture; Drag then makes the selection or a stroke through the box's
 * own handlers. Strokes are checked with Red at points relative to the selection's top-left, so
 * screen (620, 420) is (20, 20) in BmpLayerCurrent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CCWin.SkinControl;
using Xunit;

namespace Tests.CCWin
{
    // The screen capture (FrmCapture) runs in a message loop as in a program (so its mouse hook sees the application's mouse messages),
    // one step per timer tick; the mouse on the frozen screen goes through the image box's own OnMouseDown/Move/Up.
    // It covers the whole screen, so it shares the collection of the screen-reading tests; the selection is away from where they and
    // the other tests' windows stand.
    [Collection("Screen")]
    public class CaptureTests
    {
        /// <summary>
        /// The screen rectangle (600, 400) to (800, 550) that Select drags over; all stroke
        /// coordinates below lie inside it, and expected image sizes are its 200 x 150.
        /// </summary>
        static readonly Rectangle Selection = new Rectangle(600, 400, 200, 150);

        /// <summary>
        /// Looks the field up on the object's runtime type; an unknown name makes GetField return
        /// null, so GetValue throws NullReferenceException, and a wrong T throws
        /// InvalidCastException.
        /// </summary>
        internal static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        internal static void Call(object target, string method, params object[] args)
        {
            // The overload is matched on the exact runtime types of the arguments, so a null
            // argument throws here and a MouseEventArgs picks OnMouseDown(MouseEventArgs);
            // anything the handler throws comes back wrapped in TargetInvocationException, which
            // Run unwraps.
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            info.Invoke(target, args);
        }

        internal static void Mouse(Control control, string action, MouseButtons button, Point p)
        {
            // The handler name is OnMouseMove, OnMouseDown or OnMouseUp, with one click and zero
            // wheel delta; p is in the control's client coordinates.
            Call(control, "OnMouse" + action, new MouseEventArgs(button, 1, p.X, p.Y, 0));
        }

        internal static void Drag(Control control, Point from, Point to)
        {
            // A move with no button comes first, so the control has seen the pointer at the start
            // point before the press.
            Mouse(control, "Move", MouseButtons.None, from);
            Mouse(control, "Down", MouseButtons.Left, from);
            // One move through the midpoint, in integer halves (Selection's drag passes (700,
            // 475)), before the last move lands on the end point.
            Mouse(control, "Move", MouseButtons.Left, new Point((from.X + to.X) / 2, (from.Y + to.Y) / 2));
            Mouse(control, "Move", MouseButtons.Left, to);
            Mouse(control, "Up", MouseButtons.Left, to);
        }

        static void Hook(FrmCapture form, int message)
        {
            // Both parameters are zero, so only the message number counts; the filter is called
            // directly, the way Application calls an IMessageFilter for a queued message.
            var m = Message.Create(form.Handle, message, IntPtr.Zero, IntPtr.Zero);
            ((IMessageFilter)Field<MouseHook>(form, "mouseHook")).PreFilterMessage(ref m);
        }

        static void Press(FrmCapture form, string button)
        {
            // Clicks the tool button held in the named private field through its protected
            // OnClick.
            Call(Field<ToolButton>(form, button), "OnClick", EventArgs.Empty);
        }

        // Each step runs when the one before it returned true; a failure closes the capture and is thrown here.
        static DialogResult Run(FrmCapture form, params Func<bool>[] steps)
        {
            Exception error = null;
            int step = 0;
            // The limit covers the whole run, not each step; it also catches a form left open
            // after its last step, and the message then names step equal to steps.Length.
            var watch = Stopwatch.StartNew();
            // A WinForms timer ticks on this thread's message loop, so every step runs on the UI
            // thread between the form's own messages.
            using (var timer = new Timer { Interval = 30 })
            {
                timer.Tick += delegate
                {
                    try
                    {
                        if (watch.ElapsedMilliseconds > 15000)
                            throw new TimeoutException("step " + step);
                        // A step that returns false is retried on the next tick, which is how a
                        // step waits; once all have run, ticks do nothing until the form closes.
                        if (step < steps.Length && steps[step]())
                            step++;
                    }
                    catch (Exception e)
                    {
                        // Reflection wraps the real failure, so its inner exception is kept;
                        // closing the form ends Application.Run below.
                        error = e is TargetInvocationException ? e.InnerException : e;
                        timer.Stop();
                        form.Close();
                    }
                };
                // No step runs before the form has been shown.
                form.Shown += delegate { timer.Start(); };
                Application.Run(form);
                // Rethrown on the test's thread with the failure's message; an assertion's own
                // exception stays as InnerException.
                if (error != null)
                    throw new Exception(error.Message, error);
                // Fails when the form closed before every step had returned true.
                Assert.Equal(steps.Length, step);
                // OK after the finish or save path, Cancel after the cancel button, a right click
                // or pinning, as the tests below check.
                return form.DialogResult;
            }
        }

        // The selection made from a left press that the hook saw (the form is disabled until then).
        static bool Select(FrmCapture form)
        {
            // A left press through the hook first, as in the first test's second step.
            Hook(form, 0x0201);
            // Drags from Selection's top-left to its bottom-right corner; SelectedRectangle then
            // equals Selection, so box and screen coordinates coincide.
            Drag(form.Controls.OfType<ImageProcessBox>().Single(), Selection.Location, new Point(Selection.Right, Selection.Bottom));
            return true;
        }

        /// <summary>
        /// Looks for a clearly red pixel in the 3 x 3 square around (x, y), so a stroke one pixel
        /// off still counts; x and y must be at least one pixel inside the bitmap, or GetPixel
        /// throws.
        /// </summary>
        static bool Red(Bitmap bitmap, int x, int y)
        {
            for (int dx = -1; dx <= 1; dx++)
                for (int dy = -1; dy <= 1; dy++)
                {
                    Color c = bitmap.GetPixel(x + dx, y + dy);
                    // Red means R above 150 with G and B below 100, which the strokes must meet
                    // without any colour being picked.
                    if (c.R > 150 && c.G < 100 && c.B < 100)
                        return true;
                }
            return false;
        }

        [Fact]
        public void CaptureStartsFromAClickOnTheFormAndCopiesTheAnnotatedSelection()
        {
            // Cleared first so that ContainsImage at the end can only come from this capture's
            // finish.
            Clipboard.Clear();
            using (var form = new FrmCapture())
            {
                ImageProcessBox box = form.Controls.OfType<ImageProcessBox>().Single();
                int seen = 0;
                DialogResult result = Run(form,
                    () =>
                    {
                        // Until a press reaches the hook, the form stays disabled.
                        Assert.False(form.Enabled);
                        // Counts every event the hook raises, to prove it sees real pointer input
                        // and not only the messages the test feeds it.
                        Field<MouseHook>(form, "mouseHook").MHookEvent += delegate { seen++; };
                        // Moves the real pointer twice, far from Selection, with the external
                        // xdotool program, and waits for it to exit.
                        Process.Start("xdotool", "mousemove 1250 1000 mousemove 1240 990").WaitForExit();
                        return true;
                    },
                    () =>
                    {
                        // the real mouse reached the hook; a press (as the first click on the disabled form) starts the capture
                        if (seen == 0)
                            return false;
                        // 0x0201 is the Win32 left-button-down message.
                        Hook(form, 0x0201);
                        Assert.True(form.Enabled);
                        return true;
                    },
                    () =>
                    {
                        // The box must report the selection as drawn, return exactly Selection and
                        // show the tool panel.
                        Drag(box, Selection.Location, new Point(Selection.Right, Selection.Bottom));
                        Assert.True(box.IsDrawed);
                        Assert.Equal(Selection, box.SelectedRectangle);
                        Assert.True(Field<Panel>(form, "toolPanel").Visible);
                        Press(form, "rectangleButton");
                        // A stroke from selection-relative (20, 20) to (80, 70); (20, 45) lies on
                        // its left edge, halfway down.
                        Drag(box, new Point(620, 420), new Point(680, 470));
                        Assert.True(Red(form.BmpLayerCurrent, 20, 45));
                        // Finishing closes the capture with OK and puts an image on the clipboard.
                        Press(form, "finishButton");
                        return true;
                    });
                Assert.Equal(DialogResult.OK, result);
            }
            // Mono's clipboard gives no image back (GetImage is null), it only tells that it holds one.
            Assert.True(Clipboard.ContainsImage());
        }

        /// <summary>
        /// Each row pairs a tool, a size and a point on its stroke, all from the same drag from
        /// (20, 20) to (80, 70). The rectangle and ellipse touch their left side at (20, 45), and
        /// the arrow and pen cross the diagonal's midpoint (50, 45). The large size is checked at
        /// (22, 45), where Red only looks at x 21 to 23, so the wider edge has to reach there.
        /// </summary>
        [Theory]
        [InlineData("rectangleButton", "smallSizeButton", 20, 45)]
        [InlineData("rectangleButton", "largeSizeButton", 22, 45)]
        [InlineData("ellipseButton", "smallSizeButton", 20, 45)]
        [InlineData("arrowButton", "mediumSizeButton", 50, 45)]
        [InlineData("penButton", "smallSizeButton", 50, 45)]
        public void EachToolDrawsInTheChosenColourAndSize(string tool, string size, int x, int y)
        {
            using (var form = new FrmCapture())
            {
                ImageProcessBox box = form.Controls.OfType<ImageProcessBox>().Single();
                Run(form,
                    () => Select(form),
                    () =>
                    {
                        Press(form, tool);
                        Press(form, size);
                        // Picking a tool shows the colour panel.
                        Assert.True(Field<Panel>(form, "colorPanel").Visible);
                        Drag(box, new Point(620, 420), new Point(680, 470));
                        // Drawing inside the selection must not move or resize it.
                        Assert.Equal(Selection, box.SelectedRectangle);
                        Assert.True(Red(form.BmpLayerCurrent, x, y));
                        // Closing the form inside the step ends Run; the DialogResult is not
                        // checked here.
                        form.Close();
                        return true;
                    });
            }
        }

        /// <summary>
        /// Each row pairs a size button with the point size the text box's font must then have.
        /// </summary>
        [Theory]
        [InlineData("smallSizeButton", 10f)]
        [InlineData("largeSizeButton", 14f)]
        public void TextToolWritesTheTypedTextInTheChosenSize(string size, float points)
        {
            using (var form = new FrmCapture())
            {
                ImageProcessBox box = form.Controls.OfType<ImageProcessBox>().Single();
                TextBox text = Field<TextBox>(form, "textInputBox");
                Run(form,
                    () => Select(form),
                    () =>
                    {
                        Press(form, "textButton");
                        Press(form, size);
                        // A press at screen (650, 450), selection-relative (50, 50), opens the
                        // text box there.
                        Mouse(box, "Down", MouseButtons.Left, new Point(650, 450));
                        Assert.True(text.Visible);
                        Assert.Equal(points, text.Font.Size);
                        text.Text = "WWW";
                        // Validating commits the typed text into the layer and hides the box.
                        Call(text, "OnValidating", new CancelEventArgs());
                        Assert.False(text.Visible);
                        Bitmap image = form.BmpLayerCurrent;
                        // Searches the 40 x 15 block from (50, 52), row by row through i % 40 and
                        // i / 40, for a red pixel of the written text.
                        Assert.Contains(Enumerable.Range(0, 40 * 15).Select(i => image.GetPixel(50 + i % 40, 52 + i / 40)), c => c.R > 150 && c.G < 100);
                        // Exactly one history entry is present after the text is committed.
                        Assert.Single(Field<List<Bitmap>>(form, "bitmapHistory"));
                        form.Close();
                        return true;
                    });
            }
        }

        [Fact]
        public void UndoRemovesTheLastStrokeAndThenTheSelection()
        {
            using (var form = new FrmCapture())
            {
                ImageProcessBox box = form.Controls.OfType<ImageProcessBox>().Single();
                Run(form,
                    () => Select(form),
                    () =>
                    {
                        Press(form, "rectangleButton");
                        Drag(box, new Point(620, 420), new Point(680, 470));
                        // A second rectangle, selection-relative (100, 20) to (160, 70); the undo
                        // checks use its left edge at (100, 45).
                        Drag(box, new Point(700, 420), new Point(760, 470));
                        Assert.True(Red(form.BmpLayerCurrent, 100, 45));
                        // The first undo takes back the second stroke and keeps the first.
                        Press(form, "undoButton");
                        Assert.False(Red(form.BmpLayerCurrent, 100, 45));
                        Assert.True(Red(form.BmpLayerCurrent, 20, 45));
                        // The second undo removes the first stroke, while the selection stays.
                        Press(form, "undoButton");
                        Assert.False(Red(form.BmpLayerCurrent, 20, 45));
                        Assert.True(box.IsDrawed);
                        // With no strokes left, a third undo drops the selection and hides the
                        // tools.
                        Press(form, "undoButton");
                        Assert.False(box.IsDrawed);
                        Assert.False(Field<Panel>(form, "toolPanel").Visible);
                        form.Close();
                        return true;
                    });
            }
        }

        /// <summary>
        /// type selects the dialog's file-type entry at index type - 1; format is the name that
        /// ImageFormatConverter gives the saved file's RawFormat.
        /// </summary>
        [Theory]
        [InlineData(1, "png", "Png")]
        [InlineData(2, "jpg", "Jpeg")]
        public void SaveWritesTheSelectionAsPngOrJpeg(int type, string extension, string format)
        {
            // A new name in the temp folder on every run; the file is deleted only when all checks
            // pass.
            string path = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid() + "." + extension);
            string offered = null;
            using (var form = new FrmCapture())
            {
                DialogResult result = Run(form,
                    () => Select(form),
                    () =>
                    {
                        // Posted with BeginInvoke so the click runs on a later message: the save
                        // dialog it opens is modal and would otherwise hold this step until it
                        // closed.
                        Field<Control>(form, "saveImageButton").BeginInvoke(new MethodInvoker(() => Press(form, "saveImageButton")));
                        return true;
                    },
                    () =>
                    {
                        // Polled on each tick until a form whose type name contains DialogForm is
                        // open; the dialog's own message loop keeps the timer ticking.
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName.Contains("DialogForm"));
                        if (dialog == null)
                            return false;
                        // The first combo box is used as the file type and the second as the file
                        // name; offered keeps the name the capture proposed.
                        ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().ToArray();
                        offered = boxes[1].Text;
                        boxes[0].SelectedIndex = type - 1;
                        boxes[1].Text = path;
                        // Clicking Save writes the file and lets the capture close with OK.
                        dialog.Controls.OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
                        return true;
                    });
                Assert.Equal(DialogResult.OK, result);
            }
            // The proposed name must hold neither '/' nor ':'.
            Assert.DoesNotContain('/', offered);
            Assert.DoesNotContain(':', offered);
            using (var saved = Image.FromFile(path))
            {
                // The file holds just the selection, 200 x 150, in the chosen format.
                Assert.Equal(Selection.Size, saved.Size);
                Assert.Equal(format, new ImageFormatConverter().ConvertToString(saved.RawFormat));
            }
            File.Delete(path);
        }

        [Fact]
        public void PinShowsTheSelectionInItsOwnWindow()
        {
            using (var form = new FrmCapture())
            {
                // Pinning ends the capture with Cancel but leaves a FrmOut open.
                Assert.Equal(DialogResult.Cancel, Run(form, () => Select(form), () => { Press(form, "pinButton"); return true; }));
            }
            // Single requires exactly one pinned window once the capture form is disposed.
            FrmOut pinned = Application.OpenForms.OfType<FrmOut>().Single();
            Assert.Equal(Selection.Size, pinned.ClientSize);
            Assert.Equal(Selection.Size, pinned.BackgroundImage.Size);
            // Closed here, because it outlives the capture form.
            pinned.Close();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CancelButtonOrRightClickWithoutSelectionCloses(bool button)
        {
            using (var form = new FrmCapture())
            {
                // Both paths run in a single step, and each must close the capture with Cancel.
                DialogResult result = Run(form, () =>
                {
                    if (button)
                    {
                        Select(form);
                        Press(form, "cancelButton");
                    }
                    else
                    {
                        // 0x0204 and 0x0205 are the Win32 right-button down and up messages; the
                        // press enables the form like a left press, and the release with nothing
                        // selected closes it.
                        Hook(form, 0x0204);
                        Assert.True(form.Enabled);
                        Hook(form, 0x0205);
                    }
                    return true;
                });
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void RightClickOnASelectionClearsItAndTheTools()
        {
            using (var form = new FrmCapture())
            {
                ImageProcessBox box = form.Controls.OfType<ImageProcessBox>().Single();
                Run(form,
                    () => Select(form),
                    () =>
                    {
                        Press(form, "rectangleButton");
                        Drag(box, new Point(620, 420), new Point(680, 470));
                        // A right release on the box while a selection exists clears the
                        // selection, the chosen tool, the tool panel and the drawing layer, but
                        // leaves the capture open.
                        Mouse(box, "Up", MouseButtons.Right, new Point(650, 450));
                        Assert.False(box.IsDrawed);
                        Assert.False(Field<ToolButton>(form, "rectangleButton").IsSelected);
                        Assert.False(Field<Panel>(form, "toolPanel").Visible);
                        Assert.Null(form.BmpLayerCurrent);
                        // A second right click, now with nothing selected, closes the capture so
                        // that Run ends.
                        Hook(form, 0x0204);
                        Hook(form, 0x0205);
                        return true;
                    });
            }
        }

        // The selection's rules, on an image box of 400 x 300: a drag in any direction gives the same rectangle, kept on the screen.
        [Theory]
        [InlineData(50, 60, 150, 160, 50, 60, 100, 100)]
        [InlineData(150, 160, 50, 60, 50, 60, 100, 100)]
        [InlineData(350, 250, 450, 350, 350, 250, 50, 50)]
        [InlineData(10, 10, 10, 10, 0, 0, 0, 0)]
        public void DragMakesANewSelection(int x1, int y1, int x2, int y2, int x, int y, int width, int height)
        {
            // Worked rows: a drag down-right and the same drag up-left both give (50, 60, 100,
            // 100). A drag from (350, 250) past the corner is cut at 400 x 300 to 50 x 50. A drag
            // that does not move gives Empty.
            using (var box = new ImageProcessBox { Size = new Size(400, 300), BaseImage = new Bitmap(400, 300) })
            {
                Drag(box, new Point(x1, y1), new Point(x2, y2));
                Assert.Equal(new Rectangle(x, y, width, height), box.SelectedRectangle);
                // Only a non-empty selection counts as drawn and shows its resize dots.
                Assert.Equal(width > 0, box.IsDrawed);
                Assert.Equal(width > 0, box.IsDrawOperationDot);
            }
        }

        // On the selection (50, 60, 100, 100): dragging it moves it (kept on the screen), a dot resizes it, nothing else changes it,
        // and without the dots (a drawing tool is on) it stays.
        [Theory]
        [InlineData(100, 100, 400, 400, true, 300, 200, 100, 100)]
        [InlineData(150, 160, 30, 20, true, 30, 20, 20, 40)]
        [InlineData(100, 60, 100, 20, true, 50, 20, 100, 140)]
        [InlineData(10, 10, 30, 30, true, 50, 60, 100, 100)]
        [InlineData(100, 100, 200, 200, false, 50, 60, 100, 100)]
        public void DragMovesOrResizesTheSelectionWhileItShowsItsDots(int x1, int y1, int x2, int y2, bool dots, int x, int y, int width, int height)
        {
            // Worked rows: moving by (300, 300) would put the selection at (350, 360), so it stops
            // at (300, 200) to keep 100 x 100 inside 400 x 300. Pulling the bottom-right dot at
            // (150, 160) to (30, 20) passes the fixed corner (50, 60), giving (30, 20, 20, 40).
            // Raising the top-middle dot at (100, 60) to y 20 gives (50, 20, 100, 140). A drag
            // from (10, 10), outside the selection, changes nothing.
            using (var box = new ImageProcessBox { Size = new Size(400, 300), BaseImage = new Bitmap(400, 300) })
            {
                Drag(box, new Point(50, 60), new Point(150, 160));
                // With the dots off, a drag inside the selection leaves it where it is (last row).
                box.IsDrawOperationDot = dots;
                Drag(box, new Point(x1, y1), new Point(x2, y2));
                Assert.Equal(new Rectangle(x, y, width, height), box.SelectedRectangle);
                // GetResultBmp returns an image of the selection's size.
                Assert.Equal(new Size(width, height), box.GetResultBmp().Size);
            }
        }

        [Fact]
        public void WindowUnderTheMouseIsSelectedByAClickAndNothingBeforeTheFirstPress()
        {
            using (var box = new ImageProcessBox { Size = new Size(400, 300), BaseImage = new Bitmap(400, 300), CanReset = false })
            {
                // With CanReset false, a drag made before the first press selects nothing.
                Drag(box, new Point(10, 10), new Point(100, 100));
                Assert.False(box.IsDrawed);
                box.CanReset = true;
                // SetLocation gives the rectangle that a click should select; it reaches past the
                // 400 x 300 box and is cut to (300, 200, 100, 100).
                box.SetLocation(new Rectangle(300, 200, 200, 200));
                // A drag that does not move acts as a click inside that rectangle.
                Drag(box, new Point(350, 250), new Point(350, 250));
                Assert.True(box.IsDrawed);
                Assert.Equal(new Rectangle(300, 200, 100, 100), box.SelectedRectangle);
                // ClearDraw resets the selection to Empty.
                box.ClearDraw();
                Assert.False(box.IsDrawed);
                Assert.Equal(Rectangle.Empty, box.SelectedRectangle);
            }
        }
    }
}
