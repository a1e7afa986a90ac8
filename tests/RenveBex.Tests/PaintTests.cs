/*
 * Drives painting and image transforms the way a user would, then reads the resulting pixels back
 * from the CommandManager. Each test builds a Rig, which puts together a MainForm, an
 * OperationManager, the tool boxes and one image view around a Harness worker. The test picks a
 * tool or button, raises mouse, key or click events through reflection, calls Sync so the worker
 * catches up, and then asserts on pixel colour indices or on the guide layer. The image is 256
 * rows by 24 columns. Rows and columns wrap around, which the shift and fill tests rely on.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using TabControl = Crownwood.Magic.Controls.TabControl;
using TabPage = Crownwood.Magic.Controls.TabPage;
using RenveBex.Forms;
using RenveBex.Notice;
using RenveBex.Operation;
using RenveBex.Request;
using RenveBex.UserControls;
using Xunit;

namespace RenveBex.Tests
{
    /// <summary>
    /// Paint and transform jobs as the user does them: tool box buttons, palette chips, and mouse
    /// and key events on the image view, through MainForm's view handlers, OperationManager and the
    /// operations to the CommandManager; the pixels are read back from the CommandManager.
    /// </summary>
    public class PaintTests
    {
        /// <summary>
        /// Area is both the side of the square view in view pixels and the width and height passed
        /// with every request.
        /// </summary>
        const int Area = 800;
        /// <summary>
        /// Main and Sub are the colour indices the Rig selects at start-up. They differ from 0,
        /// which these asserts read as blank, and from the colours the tests paint with Dot (1, 4
        /// and 5).
        /// </summary>
        const byte Main = 2, Sub = 3;

        [Fact]
        public void PaletteClickSetsMainAndSubColour()
        {
            using (Rig rig = new Rig())
            {
                ColorPalette palette = (ColorPalette)Get(rig.Tools, "cpColors");
                // CopyTo throws if the chip panel holds more than eight controls. Indexes 4 and 6
                // below need at least seven.
                Control[] chips = new Control[8];
                ((Control)Get(palette, "pnlChips")).Controls.CopyTo(chips, 0);
                // A left press on a chip sets the main colour and a right press sets the sub
                // colour.
                Raise(chips[4], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Raise(chips[6], "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                rig.Sync();
                Assert.Equal(4, rig.H.CM.GetMainColorIndex());
                Assert.Equal(6, rig.H.CM.GetSubColorIndex());
                Assert.Equal(new[] { 4, 6 }, new int[] { palette.Main.ColorIndex, palette.Sub.ColorIndex });
                // The sub swatch must show the palette's own colour for entry 6, not just store
                // the index.
                Assert.Equal(rig.H.Palette[6], palette.Sub.ColorSample);
            }
        }

        [Theory]
        [InlineData(LayoutCode.Circle, ViewPosition.RightSide)]
        [InlineData(LayoutCode.Circle, ViewPosition.LeftSide)]
        [InlineData(LayoutCode.Rectangle, ViewPosition.RightSide)]
        [InlineData(LayoutCode.Rectangle, ViewPosition.LeftSide)]
        public void PencilDragPaintsMainOrSubColourAsOneUndoStep(LayoutCode layout, ViewPosition side)
        {
            using (Rig rig = new Rig(layout, side))
            {
                rig.Choose("rbPencil");
                foreach (int row in new[] { 100, 110 })
                {
                    // Row 100 is dragged with the left button, so it should get Main. Row 110 is
                    // dragged with the right button, so it should get Sub.
                    MouseButtons button = row == 100 ? MouseButtons.Left : MouseButtons.Right;
                    rig.Mouse("Down", button, row, 16);
                    rig.Mouse("Move", button, row, 19);
                    rig.Mouse("Move", button, row, 22);
                    rig.Mouse("Up", button, row, 22);
                }
                rig.Sync();
                // Columns 15 and 23 lie one pixel outside the 16 to 22 stroke, so they catch any
                // spill at either end.
                for (int column = 15; column <= 23; column++)
                {
                    bool inside = column >= 16 && column <= 22;
                    Assert.Equal(inside ? Main : 0, rig.Pixel(100, column));
                    Assert.Equal(inside ? Sub : 0, rig.Pixel(110, column));
                }
                // The rows just above and below the first stroke must stay blank, which shows the
                // pencil is one pixel wide.
                Assert.Equal(0, rig.Pixel(99, 19));
                Assert.Equal(0, rig.Pixel(101, 19));

                // One undo takes back the whole right-button stroke and nothing of the first.
                rig.H.Post(new RMEditUndo(rig.H.Notices, uint.MaxValue, Area, Area));
                rig.Sync();
                Assert.Equal(0, rig.Pixel(110, 16));
                Assert.Equal(0, rig.Pixel(110, 22));
                Assert.Equal(Main, rig.Pixel(100, 22));
            }
        }

        [Fact]
        public void PixelGuideFollowsThePointerAndHidesOnLeave()
        {
            using (Rig rig = new Rig())
            {
                // The fill tool shows a one-pixel guide under the pointer without any button being
                // pressed.
                rig.Choose("rbFill");
                rig.Mouse("Move", MouseButtons.None, 10, 20);
                rig.Sync();
                Assert.True(rig.Guide(10, 20) > 0);
                rig.Mouse("Move", MouseButtons.None, 140, 20);
                rig.Sync();
                // After the pointer moves on, the old guide must be gone, not left behind.
                Assert.Equal(0, rig.Guide(10, 20));
                Assert.True(rig.Guide(140, 20) > 0);
                Raise(rig.View.ViewArea, "OnMouseLeave", EventArgs.Empty);
                rig.Sync();
                Assert.Equal(0, rig.Guide(140, 20));
            }
            // A guide over rows 10 to 12 and columns 5 to 7 has a corner at pixel (10, 5) in
            // either layout.
            foreach (LayoutCode layout in new[] { LayoutCode.Circle, LayoutCode.Rectangle })
            {
                using (Rig rig = new Rig(layout))
                {
                    // The arguments give the first row and column, then the last row and column.
                    rig.H.Post(new RMPixelGuidShow(rig.H.Notices, rig.ID, 10, 5, 12, 7));
                    rig.Sync();
                    Assert.True(rig.Guide(10, 5) > 0);
                }
            }
        }

        [Fact]
        public void LineDragShowsRubberBandThenPaintsTheLine()
        {
            using (Rig rig = new Rig(LayoutCode.Rectangle))
            {
                rig.Choose("rbLine");
                rig.Mouse("Down", MouseButtons.Left, 30, 4);
                rig.Mouse("Move", MouseButtons.Left, 40, 4);
                rig.Sync();
                // With radius 1 the probe covers a 3 by 3 square around row 35, the middle of the
                // 30 to 40 drag. The pixel itself is still 0 because only the guide is drawn
                // before release.
                Assert.True(rig.Guide(35, 4, 1) > 0);
                Assert.Equal(0, rig.Pixel(35, 4));

                rig.Mouse("Up", MouseButtons.Left, 40, 4);
                rig.Sync();
                Assert.Equal(0, rig.Guide(35, 4, 1));
                for (int row = 29; row <= 41; row++)
                {
                    // The line covers exactly rows 30 to 40 of column 4. Rows 29 and 41 must stay
                    // blank.
                    Assert.Equal(row >= 30 && row <= 40 ? Main : 0, rig.Pixel(row, 4));
                }
                Assert.Equal(0, rig.Pixel(35, 3));
                Assert.Equal(0, rig.Pixel(35, 5));
            }
        }

        [Theory]
        [InlineData(LayoutCode.Circle)]
        [InlineData(LayoutCode.Rectangle)]
        public void FillStopsAtAnotherColourAndWrapsOnlyInTheCircle(LayoutCode layout)
        {
            using (Rig rig = new Rig(layout))
            {
                // Painting row 50 in colour 1 across all 24 columns builds a wall that the fill
                // cannot cross within the image.
                for (int column = 0; column < 24; column++)
                {
                    rig.Dot(50, column, 1);
                }
                rig.Choose("rbFill");
                // The click at row 20 starts the fill above the wall, in the region that holds
                // rows 0 to 49.
                rig.Mouse("Down", MouseButtons.Left, 20, 5);
                rig.Mouse("Up", MouseButtons.Left, 20, 5);
                rig.Sync();
                Assert.Equal(Main, rig.Pixel(0, 0));
                Assert.Equal(Main, rig.Pixel(49, 23));
                // The wall itself keeps its colour, because the fill only spreads through the
                // colour it started on.
                Assert.Equal(1, rig.Pixel(50, 12));
                // Past the boundary row only the circle's first and last rows join.
                Assert.Equal(layout == LayoutCode.Circle ? Main : 0, rig.Pixel(200, 10));
                Assert.Equal(layout == LayoutCode.Circle ? Main : 0, rig.Pixel(51, 0));
            }
        }

        [Theory]
        [InlineData("rbPencil")]
        [InlineData("rbLine")]
        [InlineData("rbFill")]
        public void CtrlClickPicksTheColourWithThePickerCursor(string tool)
        {
            using (Rig rig = new Rig())
            {
                // Colours 4 and 5 sit under the two clicks, so the picked indices can be told
                // apart from Main and Sub.
                rig.Dot(10, 20, 4);
                rig.Dot(70, 20, 5);
                rig.Choose(tool);
                // Ctrl goes down while the tool box has the focus, so the view sees no key event.
                Keyboard.Hold(Keys.Control);
                try
                {
                    rig.Mouse("Down", MouseButtons.Left, 10, 20);
                    rig.Mouse("Up", MouseButtons.Left, 10, 20);
                    rig.Mouse("Down", MouseButtons.Right, 70, 20);
                    rig.Mouse("Up", MouseButtons.Right, 70, 20);
                }
                finally
                {
                    Keyboard.Hold(Keys.None);
                }
                rig.Sync();
                Assert.Equal(4, rig.H.CM.GetMainColorIndex());
                Assert.Equal(5, rig.H.CM.GetSubColorIndex());
                ColorPalette palette = (ColorPalette)Get(rig.Tools, "cpColors");
                Assert.Equal(new[] { 4, 5 }, new int[] { palette.Main.ColorIndex, palette.Sub.ColorIndex });
                // Picking must leave the image unchanged.
                Assert.Equal(new[] { 4, 5 }, new int[] { rig.Pixel(10, 20), rig.Pixel(70, 20) });

                // The view saw Ctrl go down and shows the picker; its key-up went to a dialog, so a
                // plain click paints.
                Raise(rig.View.ViewArea, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
                rig.Mouse("Move", MouseButtons.None, 10, 20);
                Assert.Same(rig.Form.OC.Picker, rig.View.ViewArea.Cursor);
                rig.Mouse("Down", MouseButtons.Left, 70, 20);
                rig.Mouse("Up", MouseButtons.Left, 70, 20);
                rig.Sync();
                // The plain left click painted main colour 4 over the 5 at (70, 20), so the main
                // colour was not picked again.
                Assert.Equal(new[] { 4, 4 }, new int[] { rig.H.CM.GetMainColorIndex(), rig.Pixel(70, 20) });
            }
        }

        [Fact]
        public void EscapeEndsTheToolAndItCanBeChosenAgain()
        {
            using (Rig rig = new Rig())
            {
                RadioButton pencil = (RadioButton)Get(rig.Tools, "rbPencil");
                rig.Choose("rbPencil");
                Raise(rig.View.ViewArea, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                // Escape returns the OperationManager to the Default operation and unchecks the
                // tool's radio button.
                Assert.Equal(OperationCode.Default, rig.OM.GetActiveCommandCode());
                Assert.False(pencil.Checked);
                rig.Mouse("Down", MouseButtons.Left, 10, 20);
                rig.Mouse("Up", MouseButtons.Left, 10, 20);
                rig.Sync();
                // With no tool active, the click must paint nothing.
                Assert.Equal(0, rig.Pixel(10, 20));

                // Checking the radio button again must start the pencil anew, even though it was
                // unchecked by Escape rather than by the user.
                rig.Choose("rbPencil");
                Assert.Equal(OperationCode.Pencil, rig.OM.GetActiveCommandCode());
            }
        }

        [Theory]
        [InlineData(LayoutCode.Circle, 138, 3)]
        [InlineData(LayoutCode.Rectangle, 245, 20)]
        public void FlipButtonsMirrorTheImage(LayoutCode layout, int row, int column)
        {
            using (Rig rig = new Rig(layout))
            {
                // A dot at row 10, column 3 makes the mirror positions easy to trace.
                rig.Dot(10, 3, 5);
                rig.Click("左右反転");
                // The first button mirrors the rows: 255 - 10 = 245, and the column stays 3.
                Assert.Equal(new[] { 0, 5 }, new int[] { rig.Pixel(10, 3), rig.Pixel(245, 3) });
                // Vertical: the circle turns each half of the rows over, the rectangle its columns.
                rig.Click("上下反転");
                // The circle case expects 128 + (255 - 245) = 138 within the upper half of the
                // rows. The rectangle case expects column 23 - 3 = 20.
                Assert.Equal(5, rig.Pixel(row, column));
                // Each transform must be recorded as an undoable step.
                Assert.True(rig.H.CM.CanUndo());
            }
        }

        [Fact]
        public void ShiftButtonsMoveTheImageOneRowOrColumnAround()
        {
            using (Rig rig = new Rig())
            {
                rig.Dot(255, 0, 5);
                rig.Click("前へ");
                // Moving the rows forward takes row 255 round to row 0.
                Assert.Equal(new[] { 0, 5 }, new int[] { rig.Pixel(255, 0), rig.Pixel(0, 0) });
                rig.Click("後へ");
                Assert.Equal(5, rig.Pixel(255, 0));
                rig.Click("内側へ");
                // The column step takes column 0 round to column 23.
                Assert.Equal(new[] { 0, 5 }, new int[] { rig.Pixel(255, 0), rig.Pixel(255, 23) });
                rig.Click("外側へ");
                Assert.Equal(5, rig.Pixel(255, 0));

                // With every tab closed the buttons do nothing.
                ((TabControl)Get(rig.Form, "_image_tab")).TabPages.Clear();
                rig.Click("左右反転");
                rig.Click("前へ");
                // The dot is still where the last shift left it.
                Assert.Equal(5, rig.Pixel(255, 0));
            }
        }

        /// <summary>
        /// Any covers public and non-public instance members, so the helpers reach private fields
        /// of the forms and controls.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static object Get(object target, string field)
        {
            // GetField returns null for a name that does not exist, so a misspelt name fails here
            // with a NullReferenceException.
            return target.GetType().GetField(field, Any).GetValue(target);
        }

        static void Set(object target, string name, object value)
        {
            // Set tries a property of that name first and falls back to a field. This lets one
            // helper fill both the form's properties and its private fields.
            PropertyInfo property = target.GetType().GetProperty(name, Any);
            if (property != null) property.SetValue(target, value);
            else target.GetType().GetField(name, Any).SetValue(target, value);
        }

        static void Raise(Control control, string method, EventArgs e)
        {
            // The protected On methods are looked up on Control itself, so they can be raised on
            // any control subclass, including those that override them.
            typeof(Control).GetMethod(method, Any).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// The parts of MainForm that its Load joins for painting (CM, OM, cursors, the paint and
        /// transform tool boxes, and one image view in the tab control with MainForm's view
        /// handlers), without the docking windows, splash and settings files.
        /// </summary>
        private sealed class Rig : IDisposable
        {
            /// <summary>
            /// H is created before the form and owns the worker. Dispose only disposes H.
            /// </summary>
            public readonly Harness H = new Harness();
            public readonly MainForm Form = new MainForm();
            public readonly OperationManager OM;
            public readonly PaintToolBox Tools;
            public readonly TransformToolBox Transform;
            public readonly ImageView View;
            public readonly uint ID;
            /// <summary>
            /// _guide is the worker's guide-drawing function. Guide calls it to paint the guide
            /// layer onto a bitmap.
            /// </summary>
            private readonly DrawGuidFigure _guide;

            public Rig(LayoutCode layout = LayoutCode.Circle, ViewPosition side = ViewPosition.RightSide)
            {
                // The notice queue and CM are set before OperationManager is built, because the
                // OperationManager is handed the form.
                Set(Form, "NoticeQueue", H.Notices);
                Set(Form, "CM", H.CM);
                // GetUninitializedObject makes the cursor holder without running its constructor.
                // Each cursor is then filled in by hand.
                OriginalCursors cursors = (OriginalCursors)FormatterServices.GetUninitializedObject(typeof(OriginalCursors));
                Set(cursors, "Default", Cursors.Default);
                Set(cursors, "Cross", Cursors.Cross);
                foreach (string name in new[] { "Pencil", "Picker", "Filler" })
                {
                    // Each name is lower-cased into a resource name, for example Picker becomes
                    // RenveBex.Resources.picker_mono.cur. This resource must be embedded in the
                    // program's assembly.
                    Set(cursors, name, new Cursor(typeof(MainForm).Assembly.GetManifestResourceStream(
                        "RenveBex.Resources." + name.ToLower() + "_mono.cur")));
                }
                Set(Form, "OC", cursors);
                // Initialize runs before the OperationManager is stored on the form and handed to
                // the tool boxes.
                OM = new OperationManager(Form);
                OM.Initialize();
                Set(Form, "OM", OM);
                // The palette starts on the worker's current main and sub indices. They are
                // changed to Main and Sub further down.
                Tools = new PaintToolBox(OM, cursors.Picker, H.Palette, H.CM.GetMainColorIndex(), H.CM.GetSubColorIndex());
                Set(Form, "_paint_tool_box", Tools);
                Transform = new TransformToolBox(OM);
                // A bare status label is set so that handlers that write the pointer coordinate
                // have somewhere to write.
                Set(Form, "_status_coordinate", new ToolStripStatusLabel());

                H.Post(new RMFileNew(H.Notices, Area, Area, 96F, 96F));
                // The first NMImageAdd notice carries the new image's id and its drawing
                // functions.
                ImageDataInfo info = H.WaitFor<NMImageAdd>().ImageInfo[0];
                ID = info.ImageID;
                _guide = info.DrawGuidFigureFunction;
                View = new ImageView(ID, info.ImageName, info.DrawImageBufferFunction, info.DrawGuidFigureFunction);
                // Each public event declared by ImageView is hooked to the MainForm method named
                // image_view_area_ followed by the event name without its first four characters.
                // For example, an event named ViewClick would look for image_view_area_Click. A
                // missing method makes CreateDelegate throw.
                foreach (EventInfo view_event in typeof(ImageView).GetEvents(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    MethodInfo handler = typeof(MainForm).GetMethod("image_view_area_" + view_event.Name.Substring(4), Any);
                    view_event.AddEventHandler(View, Delegate.CreateDelegate(view_event.EventHandlerType, Form, handler));
                }
                TabControl tab = new TabControl();
                tab.Size = new Size(Area, Area);
                tab.TabPages.Add(new TabPage(info.ImageName, View));
                Set(Form, "_image_tab", tab);
                // The view area must fill the whole 800-pixel tab. The layout, position and fit
                // requests are sent this client size and depend on it.
                Size client = View.ViewArea.ClientSize;
                Assert.Equal(Area, client.Width);

                H.Post(new RMViewLayout(H.Notices, ID, client.Width, client.Height, layout));
                H.Post(new RMViewPosition(H.Notices, ID, client.Width, client.Height, side));
                H.Post(new RMViewFit(H.Notices, ID, client.Width, client.Height));
                // Selecting the colours through the OperationManager updates both the worker and
                // the palette chips, just as a chip click does.
                OM.PaintColorSelect(Main, Sub);
                Sync();
            }

            public void Choose(string tool)
            {
                ((RadioButton)Get(Tools, tool)).Checked = true;
            }

            public void Click(string text)
            {
                // Only the children of the tool box's first control are searched. Every button
                // whose text matches is clicked, and an unknown text clicks nothing.
                foreach (Control button in ((Control)Transform.Controls[0]).Controls)
                {
                    if (button.Text == text) Raise(button, "OnClick", EventArgs.Empty);
                }
                Sync();
            }

            /// <summary>Raises a mouse event on the view area at the centre of a pixel.</summary>
            public void Mouse(string what, MouseButtons button, int row, int column)
            {
                Point p = At(row, column);
                // The event name is built from what, so what must be Down, Move or Up.
                Raise(View.ViewArea, "OnMouse" + what, new MouseEventArgs(button, 1, p.X, p.Y, 0));
            }

            /// <summary>Paints one pixel as a decided step, for the tools to work on.</summary>
            public void Dot(int row, int column, byte color)
            {
                // RMDataDecide commits the dot as its own step, so an undo in a test does not take
                // it back together with the tool's work.
                H.Post(new RMPaintDot(H.Notices, ID, Area, Area, row, column, color));
                H.Post(new RMDataDecide(H.Notices, ID));
                Sync();
            }

            public byte Pixel(int row, int column)
            {
                return H.CM.GetPixelColorIndex(ID, row, column);
            }

            /// <summary>Counts the guide layer's drawn points within a few view pixels of a pixel centre.</summary>
            public int Guide(int row, int column, int radius = 12)
            {
                Point p = At(row, column);
                int count = 0;
                // A fresh transparent bitmap means every point with alpha above zero came from the
                // guide layer.
                using (Bitmap bitmap = new Bitmap(Area, Area))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        _guide(ID, g);
                    }
                    // The probe square has side 2 * radius + 1. The default radius of 12 gives 25
                    // by 25 = 625 points. The square must lie inside the bitmap, or GetPixel
                    // throws.
                    for (int x = p.X - radius; x <= p.X + radius; x++)
                        for (int y = p.Y - radius; y <= p.Y + radius; y++)
                            if (bitmap.GetPixel(x, y).A > 0) count++;
                }
                return count;
            }

            /// <summary>Waits until the worker has handled every request posted so far.</summary>
            public void Sync()
            {
                // The redraw request is sent a fresh queue of its own, so its notices are not
                // mixed with any earlier ones.
                MessageManager<NoticeMessage> marker = new MessageManager<NoticeMessage>();
                // The marker is posted after every earlier request, so its notices arriving shows
                // the worker got past all of them.
                H.Post(new RMViewRedraw(marker, ID, Area, Area));
                Stopwatch watch = Stopwatch.StartNew();
                while (marker.Count < 2 && watch.ElapsedMilliseconds < 20000) Thread.Sleep(5);
            }

            /// <summary>The view point of a pixel centre, by inverting the view's linear mapping.</summary>
            private Point At(int row, int column)
            {
                // The two reference points, view (0, 0) and view (1000, 1000), give the offset and
                // scale of each axis.
                double x, y, x0, y0, x1, y1;
                H.CM.GetPixelCenterCoordinate(ID, row, column, out x, out y);
                H.CM.GetRealCoordinate(ID, 0, 0, out x0, out y0);
                H.CM.GetRealCoordinate(ID, 1000, 1000, out x1, out y1);
                // As an example, with x0 = -400 and x1 = 600, a pixel centre at x = 100 maps to
                // (100 + 400) * 1000 / 1000 = 500. Rounding puts the point on the nearest view
                // pixel.
                return new Point((int)Math.Round((x - x0) * 1000 / (x1 - x0)), (int)Math.Round((y - y0) * 1000 / (y1 - y0)));
            }

            public void Dispose()
            {
                H.Dispose();
            }
        }
    }
}
