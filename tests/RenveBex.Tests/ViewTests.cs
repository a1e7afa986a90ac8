/*
 * Tests the view in two ways. The first group makes a Harness per test, posts requests to its
 * CommandManager and waits for the status notice; it then checks the result through
 * GetRealCoordinate or by drawing the image buffer into a bitmap. The second group runs the whole
 * program on an STA thread and reads its private fields and handlers by reflection. From the test
 * thread it reaches the window only through Invoke, and it polls with Pump for up to 10 seconds.
 * The fields _form and _ui are set by Start and used by every later helper, so Start must come
 * before UI, Do or Close. Dispose closes any window a failed test left open and removes the
 * settings folder.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TabControl = Crownwood.Magic.Controls.TabControl;
using Crownwood.Magic.Docking;
using RenveBex.Forms;
using RenveBex.Notice;
using RenveBex.Property;
using RenveBex.Request;
using RenveBex.UserControls;
using Xunit;

namespace RenveBex.Tests
{
    /// <summary>
    /// The view jobs: zoom, fit, pan, side, layout, coordinates and resize through the
    /// CommandManager; tool windows, tabs, shortcut keys, mouse and saved settings through the
    /// running MainForm. Each test gets its own settings folder (XDG_CONFIG_HOME), so a config
    /// left by another run is never read and nothing is written to the user's own.
    /// </summary>
    public class ViewTests : IDisposable
    {
        /// <summary>
        /// The view size sent with every request and the size of every bitmap Draw makes.
        /// </summary>
        const int W = Harness.Width;
        const int H = Harness.Height;
        // Display pixels per millimetre at 96 DPI and scale 1.
        const double PX_PER_MM = 96 / 25.4;

        /// <summary>
        /// A new temporary folder for each instance; the "N" format makes the GUID 32 hex digits
        /// with no hyphens, so the folder name is a plain path segment.
        /// </summary>
        readonly string _config_home;
        /// <summary>
        /// The variable's value before the test, which may be null; Dispose puts it back, and
        /// setting null removes the variable again.
        /// </summary>
        readonly string _old_config_home;
        /// <summary>
        /// Set by Start from Application.OpenForms; it stays null in the tests that use only a
        /// Harness.
        /// </summary>
        MainForm _form;
        /// <summary>
        /// Null until Start runs; Dispose checks it to see whether a program window may still be
        /// running.
        /// </summary>
        Thread _ui;

        /// <summary>
        /// xUnit creates a new instance for each test, so this runs once per test. The variable
        /// must be set before Start so the program reads its settings from the new folder.
        /// </summary>
        public ViewTests()
        {
            // Read before it is overwritten, so Dispose can restore it.
            _old_config_home = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            _config_home = Path.Combine(Path.GetTempPath(), "RenveBexViewTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_config_home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config_home);
        }

        /// <summary>
        /// The window is closed before the variable is restored and the folder deleted, because the
        /// program may still write its settings while it closes.
        /// </summary>
        public void Dispose()
        {
            // A test that failed half way leaves its window open: it is closed here, unsaved.
            if (_ui != null && _ui.IsAlive)
            {
                // The same RMDataSaved request the tab test posts before it changes the view. The
                // 100 ms sleep gives the command thread time to take it before Close runs.
                _form.CM.RequestQueue.Post(new RMDataSaved(_form.NoticeQueue));
                Thread.Sleep(100);
                // BeginInvoke queues the close without blocking the test thread on the window.
                // Join then waits at most 10 seconds, and its result is ignored, so cleanup goes
                // on either way.
                _form.BeginInvoke(new Action(_form.Close));
                _ui.Join(10000);
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _old_config_home);
            // Deletes recursively, so the settings files the program wrote under this folder go
            // with it.
            Directory.Delete(_config_home, true);
        }

        // ---- CommandManager: scale, origin, side and layout ----

        [Fact]
        public void ZoomStepsThroughTheScaleTableKeepingTheCentre()
        {
            // Each CommandManager test makes its own Harness, and the using block disposes it when
            // the test ends.
            using (Harness h = new Harness())
            {
                uint id = h.New();
                double x0, y0, x1, y1;
                // The real point under the view centre, in millimetres, before any zoom.
                h.CM.GetRealCoordinate(id, W / 2, H / 2, out x0, out y0);
                // Zoom in and out go two steps of the table: 1.0, 1.2, 1.4.
                Assert.Equal(1.4, View(h, id, new RMViewZoom(h.Notices, id, W, H, 2)).ScaleFactor, 4);
                // The zoom is sent with the full view size, so it keeps the centre pixel fixed.
                // The precision 0 compares the two points rounded to whole millimetres.
                h.CM.GetRealCoordinate(id, W / 2, H / 2, out x1, out y1);
                Assert.Equal(x0, x1, 0);
                Assert.Equal(y0, y1, 0);
                // Two steps back from 1.4 go 1.2, then 1.0.
                Assert.Equal(1.0, View(h, id, new RMViewZoom(h.Notices, id, W, H, -2)).ScaleFactor, 4);
                // The table ends at 0.01 and 2.0; from its top one step out is 1.8.
                Assert.Equal(2.0, View(h, id, new RMViewZoom(h.Notices, id, W, H, 100)).ScaleFactor, 4);
                // Counts past the end clamp to 2.0. A single step down from there shows that the
                // table's step near the top is 0.2.
                Assert.Equal(1.8, View(h, id, new RMViewZoom(h.Notices, id, W, H, -1)).ScaleFactor, 4);
                // A count far past the bottom clamps to 0.01 and does not go below it.
                Assert.Equal(0.01, View(h, id, new RMViewZoom(h.Notices, id, W, H, -100)).ScaleFactor, 4);
            }
        }

        [Fact]
        public void FitCentresTheCircleAndFitsItToTheViewHeight()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                // The circle's diameter is 2 * (60 - 3.5 + 24 * 7) = 449 mm; the margin is 4 px.
                NMViewStatus status = View(h, id, new RMViewFit(h.Notices, id, W, H));
                // 449 mm is 449 × 3.7795 ≈ 1697 px at scale 1, so the expected scale is (H − 8) /
                // 1697. The value is rounded to 4 places because ScaleFactor is compared at that
                // precision.
                Assert.Equal(Math.Round((H - 8) / (PX_PER_MM * 449), 4), status.ScaleFactor, 4);
                double x, y;
                // Fit puts the circle's centre, real (0, 0), under the centre pixel of the view.
                h.CM.GetRealCoordinate(id, W / 2, H / 2, out x, out y);
                Assert.Equal(0, x, 0);
                Assert.Equal(0, y, 0);
                // At the top edge the real y is the radius 224.5 mm plus the 4 px margin, so it
                // lies just above 224.5 and within 5 % of it.
                h.CM.GetRealCoordinate(id, W / 2, 0, out x, out y);
                Assert.InRange(y, 224.5, 224.5 * 1.05);
            }
        }

        [Fact]
        public void PanMovesTheOriginWithinTwiceTheDrawArea()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                double x0, y0, x1, y1;
                // A move of (30, 20) pixels should carry the point under (100, 100) to (130, 120),
                // so a move follows the drag in pixels.
                h.CM.GetRealCoordinate(id, 100, 100, out x0, out y0);
                View(h, id, new RMViewMove(h.Notices, id, W, H, 30, 20));
                h.CM.GetRealCoordinate(id, 130, 120, out x1, out y1);
                Assert.Equal(x0, x1, 6);
                Assert.Equal(y0, y1, 6);
                // The origin stops at 2 * MaximumWidth (the draw area width).
                View(h, id, new RMViewMove(h.Notices, id, W, H, 100000, 0));
                // Real x of 0 at pixel 2 * W shows the origin sits exactly at the limit and not
                // past it.
                h.CM.GetRealCoordinate(id, 2 * W, 0, out x1, out y1);
                Assert.Equal(0, x1, 6);
            }
        }

        [Fact]
        public void CoordinatesAreInMillimetres()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                // Scale 1, origin at the top left: 96 pixels are one inch at 96 DPI.
                double x, y;
                // 96 px / 3.7795 = 25.4 mm, and 192 px = 50.8 mm. The y value is negative because
                // real y grows upward while pixel y grows downward.
                h.CM.GetRealCoordinate(id, 96, 192, out x, out y);
                Assert.Equal(25.4, x, 6);
                Assert.Equal(-50.8, y, 6);
                // Two steps out from 1.0 give 0.7 (0.8, then 0.7).
                double scale = View(h, id, new RMViewZoom(h.Notices, id, W, H, -2)).ScaleFactor;
                h.CM.GetRealCoordinate(id, 96 + 80, 0, out x, out y);
                h.CM.GetRealCoordinate(id, 96, 0, out double x2, out y);
                // Using the difference of two columns cancels the origin. At 0.7, 80 px is 80 /
                // (3.7795 × 0.7) ≈ 30.24 mm.
                Assert.Equal(80 / (PX_PER_MM * scale), x - x2, 6);
            }
        }

        [Fact]
        public void LeftSideMirrorsTheImage()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                double right_x, right_y, left_x, left_y;
                h.CM.GetRealCoordinate(id, 150, 40, out right_x, out right_y);
                // Both the status notice and GetViewPosition must report the new side.
                NMViewStatus status = View(h, id, new RMViewPosition(h.Notices, id, W, H, ViewPosition.LeftSide));
                Assert.Equal(ViewPosition.LeftSide, status.Position);
                Assert.Equal(ViewPosition.LeftSide, h.CM.GetViewPosition(id));
                h.CM.GetRealCoordinate(id, 150, 40, out left_x, out left_y);
                // The same pixel maps to the negated real x and the same y, so the mirror is about
                // real x = 0.
                Assert.Equal(-right_x, left_x, 6);
                Assert.Equal(right_y, left_y, 6);
            }
        }

        [Fact]
        public void RectangleLayoutIsFittedAroundItsCentre()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                // Posted without waiting, so the fit that follows in the same queue works on the
                // rectangle layout.
                h.Post(new RMViewLayout(h.Notices, id, W, H, LayoutCode.Rectangle));
                View(h, id, new RMViewFit(h.Notices, id, W, H));
                Assert.Equal(LayoutCode.Rectangle, h.CM.GetLayout(id));
                // 256 rows by 24 columns of 7 mm: the centre is at (896, 84).
                double x, y;
                h.CM.GetRealCoordinate(id, W / 2, H / 2, out x, out y);
                // The 20 mm tolerance allows for the fit's margin and rounding of the origin.
                Assert.InRange(x, 896 - 20, 896 + 20);
                Assert.InRange(y, 84 - 20, 84 + 20);
            }
        }

        [Theory]
        [InlineData(ViewPosition.RightSide)]
        [InlineData(ViewPosition.LeftSide)]
        public void RectangleLayoutFillsItsPixelsOnEitherSide(ViewPosition side)
        {
            using (Harness h = new Harness())
            {
                // The test needs the ImageDataInfo, and with it the draw function, so the image is
                // made through RMFileNew instead of h.New.
                ImageDataInfo info = NewInfo(h);
                uint id = info.ImageID;
                // The three requests are queued back to back, and only the final zoom is waited
                // on. The test relies on the queue handling them in order.
                h.Post(new RMViewPosition(h.Notices, id, W, H, side));
                h.Post(new RMViewLayout(h.Notices, id, W, H, LayoutCode.Rectangle));
                h.Post(new RMViewFit(h.Notices, id, W, H));
                // At scale 2 a cell is 53 px, so 20 px off the centre lies inside a cell.
                View(h, id, new RMViewZoom(h.Notices, id, W, H, 100));
                // The drawn pixel must have exactly the palette's TransparencyKey colour.
                Assert.Equal(h.Palette.TransparencyKey.ToArgb(), Draw(info).GetPixel(W / 2 + 20, H / 2 + 20).ToArgb());
            }
        }

        [Fact]
        public void RefreshDrawsTheViewAtItsNewSize()
        {
            using (Harness h = new Harness())
            {
                ImageDataInfo info = NewInfo(h);
                uint id = info.ImageID;
                View(h, id, new RMViewFit(h.Notices, id, W, H));
                // The ring reaches 146 px around the centre, so x = 330 lies on it.
                Rectangle ring = new Rectangle(325, 145, 10, 10);
                // The colour the drawn cells use, taken from the palette as in the test above.
                int black = h.Palette.TransparencyKey.ToArgb();
                // With half the width the refreshed view has no pixel of that colour in the 10 ×
                // 10 rectangle. Draw still makes a W × H bitmap.
                h.Post(new RMViewRefresh(h.Notices, id, W / 2, H));
                h.WaitFor<NMViewStatus>();
                Assert.Equal(0, Count(Draw(info), ring, black));
                // Back at full width, more than 10 of the rectangle's 100 pixels have that colour
                // again.
                h.Post(new RMViewRefresh(h.Notices, id, W, H));
                h.WaitFor<NMViewStatus>();
                Assert.True(Count(Draw(info), ring, black) > 10);
            }
        }

        // ---- The running MainForm ----

        [Fact]
        public void ProgramStartsWithTheFirstImageAndClosesCleanly()
        {
            Start();
            TabControl tabs = Field<TabControl>(_form, "_image_tab");
            // The image list's inner ListView is a private field of the ImageListBox, so it is
            // read through two Field calls.
            ListView list = Field<ListView>(Field<ImageListBox>(_form, "_image_list_box"), "lvImage");
            // The tab titles are read on the window's thread, because they belong to the window's
            // controls.
            Assert.Equal(new[] { "Image(1)" }, UI(() => tabs.TabPages.Select(page => page.Title).ToArray()));
            Assert.Equal(new[] { "Image(1)" }, UI(() => list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray()));
            Close();
            // The docking settings are written under the folder set in XDG_CONFIG_HOME, so the
            // program honours that variable.
            Assert.True(File.Exists(Path.Combine(_config_home, "RenveBex", "DockingConfig.xml")));
        }

        [Fact]
        public void ViewMenuShowsAndHidesEachToolWindow()
        {
            Start();
            foreach (string name in new[] { "paint_tool", "transform_tool", "image_list", "property" })
            {
                // The two tool entries take an extra "s" in their menu field name:
                // _menu_view_paint_tools, but _menu_view_image_list. The Content field has no "s":
                // _paint_tool_form.
                ToolStripMenuItem item = Field<ToolStripMenuItem>(_form, "_menu_view_" + name + (name.EndsWith("tool") ? "s" : ""));
                Content content = Field<Content>(_form, "_" + name + "_form");
                // The name goes in the message, so a failure tells which window it was.
                Assert.True(UI(() => content.Visible && item.Checked), name);
                Do(item.PerformClick);
                Assert.False(UI(() => content.Visible || item.Checked), name);
                Do(item.PerformClick);
                Assert.True(UI(() => content.Visible && item.Checked), name);
            }
            Close();
        }

        [Fact]
        public void DefaultFormLayoutPutsTheToolWindowsBackLeftAndRight()
        {
            Start();
            Do(Field<ToolStripMenuItem>(_form, "_menu_view_paint_tools").PerformClick);
            Do(Field<ToolStripMenuItem>(_form, "_menu_view_image_list").PerformClick);
            Do(Field<ToolStripMenuItem>(_form, "_menu_view_default_form_layout").PerformClick);
            // The default layout checks the two hidden windows again.
            Assert.True(UI(() => Field<ToolStripMenuItem>(_form, "_menu_view_paint_tools").Checked
                && Field<ToolStripMenuItem>(_form, "_menu_view_image_list").Checked));
            // All positions are compared in the form's client coordinates against the image tab's
            // left edge.
            int tab_left = Left("_image_tab");
            Assert.True(Left("_paint_tool_box") < tab_left);
            Assert.True(Left("_transform_tool_box") < tab_left);
            Assert.True(Left("_image_list_box") > tab_left);
            Assert.True(Left("_property_box") > tab_left);
            Close();
        }

        [Fact]
        public void TabsSelectTheImageForTheMenusAndCloseAndComeBack()
        {
            Start();
            TabControl tabs = Field<TabControl>(_form, "_image_tab");
            // ImageDataAdd runs on the window's thread; the wait covers the tab it adds and
            // selects.
            Do(_form.OM.ImageDataAdd);
            Wait(() => tabs.TabPages.Count == 2 && tabs.SelectedIndex == 1);
            _form.CM.RequestQueue.Post(new RMDataSaved(_form.NoticeQueue));
            // The left side applies to the second image, which is the one selected.
            Do(Field<ToolStripMenuItem>(_form, "_menu_view_left_side").PerformClick);
            Expect("Left side", "_status_view_side");
            uint first = UI(() => ((ImageView)tabs.TabPages[0].Control).ImageID);
            uint second = UI(() => ((ImageView)tabs.TabPages[1].Control).ImageID);

            // Selecting the first tab brings its side, checks and properties, and the menu
            // commands act on it.
            Do(() => tabs.SelectedTab = tabs.TabPages[0]);
            Expect("Right side", "_status_view_side");
            Assert.True(UI(() => Field<ToolStripMenuItem>(_form, "_menu_view_right_side").Checked
                && Field<ToolStripButton>(_form, "_tool_view_right_side").Checked));
            Assert.Equal("Image(1)", UI(() => ((ImageProperty)Field<PropertyGrid>(_form, "_property_box").SelectedObject).Name));
            Do(Field<ToolStripMenuItem>(_form, "_menu_view_rectangle_layout").PerformClick);
            Wait(() => Field<ToolStripMenuItem>(_form, "_menu_view_rectangle_layout").Checked);
            // The layout change reached only the first image; the second keeps the circle.
            Assert.Equal(LayoutCode.Rectangle, _form.CM.GetLayout(first));
            Assert.Equal(LayoutCode.Circle, _form.CM.GetLayout(second));

            // The close button removes the tab; a double click in the image list brings it back.
            Do(() => Call(_form, "image_tab_ClosePressed", tabs, EventArgs.Empty));
            Assert.Equal(new[] { second }, UI(() => tabs.TabPages.Select(page => ((ImageView)page.Control).ImageID).ToArray()));
            ImageListBox box = Field<ImageListBox>(_form, "_image_list_box");
            ListView list = Field<ListView>(box, "lvImage");
            // The list still holds both images, so closing a tab does not remove its image.
            Assert.Equal(2, UI(() => list.Items.Count));
            Do(() =>
            {
                // The handler is called with the first item focused. The wait below then shows
                // that its image comes back in a tab of its own and is selected.
                list.FocusedItem = list.Items[0];
                Call(box, "lvImage_DoubleClick", list, EventArgs.Empty);
            });
            Wait(() => tabs.TabPages.Count == 2 && ((ImageView)tabs.SelectedTab.Control).ImageID == first);
            Close();
        }

        [Fact]
        public void TheShownViewHasTheFocusAfterStartAndNew()
        {
            // Under Mono, keys and the wheel go only to the control that has the focus.
            Start();
            TabControl tabs = Field<TabControl>(_form, "_image_tab");
            ImageView first = UI(() => (ImageView)tabs.SelectedTab.Control);
            // The focus is read on the window's thread because Focused belongs to the control.
            Assert.True(UI(() => first.ViewArea.Focused));
            Do(Field<ToolStripMenuItem>(_form, "_menu_file_new").PerformClick);
            // The new tab's view must be a different control from the first, and it must have the
            // focus.
            Wait(() => tabs.SelectedTab != null && tabs.SelectedTab.Control != first
                && ((ImageView)tabs.SelectedTab.Control).ViewArea.Focused);
            Close();
        }

        [Fact]
        public void ShortcutKeysZoomFitAndTurnTranslucentOnAndOff()
        {
            Start();
            ImageView iv = UI(() => (ImageView)Field<TabControl>(_form, "_image_tab").SelectedTab.Control);
            // The scale text after the fit that Start waits for; the later steps compare against
            // it.
            string fitted = UI(() => Status("_status_scale"));
            // Zoom results reach the status label through the request and notice queues, so the
            // change is awaited rather than read at once.
            Key(Keys.Control | Keys.Add);
            Wait(() => Status("_status_scale") != fitted);
            Key(Keys.Control | Keys.NumPad0);
            Expect(fitted, "_status_scale");
            // On the view, Ctrl with the main keyboard's minus zooms out as well.
            Do(() => Call(_form, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.OemMinus)));
            Wait(() => Status("_status_scale") != fitted);

            ToolStripMenuItem translucent = Field<ToolStripMenuItem>(_form, "_menu_view_translucent");
            Key(Keys.Control | Keys.Decimal);
            // The opacity is asserted straight after the key, with no wait, so the toggle takes
            // effect within the key handling itself, on both the form and the view.
            Assert.Equal(new[] { 0.5, 0.5 }, UI(() => new[] { _form.Opacity, iv.Opacity }));
            Assert.True(UI(() => translucent.Checked));
            Key(Keys.Control | Keys.Decimal);
            Assert.Equal(new[] { 1.0, 1.0 }, UI(() => new[] { _form.Opacity, iv.Opacity }));
            Assert.False(UI(() => translucent.Checked));
            Close();
        }

        [Fact]
        public void MouseWheelZoomsByItsStepsMiddleFitsAndLeftDragPans()
        {
            Start();
            ImageView iv = UI(() => (ImageView)Field<TabControl>(_form, "_image_tab").SelectedTab.Control);
            string fitted = UI(() => Status("_status_scale"));
            double x0, y0;
            // The real point under (100, 100) before the drag.
            _form.CM.GetRealCoordinate(iv.ImageID, 100, 100, out x0, out y0);

            // With no tool, a left drag pans by the distance dragged.
            Mouse(iv, "MouseDown", MouseButtons.Left, 100, 100, 0);
            Mouse(iv, "MouseMove", MouseButtons.Left, 140, 130, 0);
            Mouse(iv, "MouseUp", MouseButtons.Left, 140, 130, 0);
            // After a drag of (40, 30) px the same real point must lie under (140, 130).
            Wait(() =>
            {
                double x, y;
                _form.CM.GetRealCoordinate(iv.ImageID, 140, 130, out x, out y);
                return Math.Abs(x - x0) < 1e-6 && Math.Abs(y - y0) < 1e-6;
            });

            // Wheel back zooms in: one step of the table with Shift, four with Ctrl. Nine steps
            // down from 2.0, the top of the table, is 0.5; then 0.6, and 0.7, 0.8, 1.0, 1.2.
            Do(() =>
            {
                // The running view zooms with its area's client size, not W and H.
                int width = iv.ViewArea.ClientSize.Width, height = iv.ViewArea.ClientSize.Height;
                _form.OM.ViewZoom(iv.ImageID, width, height, 100);
                _form.OM.ViewZoom(iv.ImageID, width, height, -9);
                _form.OM.ViewRedraw(iv.ImageID, width, height);
            });
            // 50.0% is the 0.5 scale shown as a percentage with one decimal.
            Expect("50.0%", "_status_scale");
            // Each Wheel is one notch back, a delta of −120.
            Wheel(iv, Keys.Shift);
            Expect("60.0%", "_status_scale");
            Wheel(iv, Keys.Control);
            Expect("120.0%", "_status_scale");

            // A press of the middle button is enough for the fit; no move or release is sent.
            Mouse(iv, "MouseDown", MouseButtons.Middle, 100, 100, 0);
            Expect(fitted, "_status_scale");
            Close();
        }

        [Fact]
        public void LayoutWindowAndDocumentFolderComeBackAtTheNextStart()
        {
            // The folder lies under the settings folder, so Dispose deletes it too.
            string folder = Path.Combine(_config_home, "documents");
            Directory.CreateDirectory(folder);
            Start();
            Do(Field<ToolStripMenuItem>(_form, "_menu_view_image_list").PerformClick);
            Do(() => _form.Bounds = new Rectangle(40, 30, 1000, 700));
            // The field is set by reflection because Field only reads.
            typeof(MainForm).GetField("_document_folder", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_form, folder);
            // Closing writes both settings files, which the second Start reads back.
            Close();
            string settings = Path.Combine(_config_home, "RenveBex");
            Assert.True(File.Exists(Path.Combine(settings, "DockingConfig.xml")));
            Assert.True(File.Exists(Path.Combine(settings, "DesignerConfig.apc")));

            // The same process starts again with the same XDG_CONFIG_HOME.
            Start();
            Assert.False(UI(() => Field<Content>(_form, "_image_list_form").Visible
                || Field<ToolStripMenuItem>(_form, "_menu_view_image_list").Checked));
            Assert.True(UI(() => Field<Content>(_form, "_property_form").Visible));
            Assert.Equal(new Rectangle(40, 30, 1000, 700), UI(() => _form.Bounds));
            Assert.Equal(folder, Field<string>(_form, "_document_folder"));
            Close();
        }

        // ---- helpers ----

        /// <summary>Posts a view request, then a redraw, and returns the status that follows.</summary>
        private static NMViewStatus View(Harness h, uint id, RequestMessage request)
        {
            // The tests read ScaleFactor from the returned notice, so the redraw uses the same W
            // and H as the request.
            h.Post(request);
            h.Post(new RMViewRedraw(h.Notices, id, W, H));
            return h.WaitFor<NMViewStatus>();
        }

        private static ImageDataInfo NewInfo(Harness h)
        {
            // 96 DPI in both directions, matching PX_PER_MM; the first entry of the add notice is
            // the new image.
            h.Post(new RMFileNew(h.Notices, W, H, 96F, 96F));
            return h.WaitFor<NMImageAdd>().ImageInfo[0];
        }

        /// <summary>Draws the view's image buffer as ImageView does.</summary>
        private static Bitmap Draw(ImageDataInfo info)
        {
            Bitmap bitmap = new Bitmap(W, H);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Draws at factor 1.0 into the W × H bitmap, so bitmap pixels are view pixels.
                info.DrawImageBufferFunction(1.0, g);
            }
            return bitmap;
        }

        private static int Count(Bitmap bitmap, Rectangle area, int argb)
        {
            int count = 0;
            // The rectangle is half-open: Right and Bottom are excluded, and an empty rectangle
            // gives 0.
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == argb) count++;
            return count;
        }

        /// <summary>
        /// Runs the program as Program.Main does, on its own STA thread, and waits until it shows
        /// its first image. ExecuteAssembly also makes RenveBex the entry assembly, which the
        /// cursors are read from. The test thread reaches the window through UI() and Do().
        /// </summary>
        private void Start()
        {
            // ExecuteAssembly runs the program's entry point on this thread and returns only when
            // the program ends; Close waits for that through Join.
            _ui = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(typeof(MainForm).Assembly.Location));
            // The apartment must be set before Start, because SetApartmentState throws once the
            // thread runs.
            _ui.SetApartmentState(ApartmentState.STA);
            _ui.Start();
            // The loop sets _form as a side effect once the window is in Application.OpenForms.
            Assert.True(Pump(() => (_form = Application.OpenForms.OfType<MainForm>().FirstOrDefault()) != null));
            // The null-conditional covers the time before the form has created its tab control. A
            // scale text that is not empty means a view status has been shown.
            Wait(() => _form.Visible && Field<TabControl>(_form, "_image_tab")?.SelectedTab != null
                && Status("_status_scale") != "");
            // Selecting the first tab shows its status before the fit; this waits for the rest.
            Wait(() => _form.NoticeQueue.Count == 0 && _form.CM.RequestQueue.Count == 0);
            Thread.Sleep(100);
            Wait(() => _form.NoticeQueue.Count == 0);
        }

        /// <summary>Closes the window as its close box does; the program then ends.</summary>
        private void Close()
        {
            // The manager is kept before the close so it can still be checked once the form is
            // gone.
            Command.CommandManager cm = _form.CM;
            Do(_form.Close);
            Assert.True(_ui.Join(10000));
            // The command manager must have stopped as well as the window's thread.
            Assert.False(cm.IsAlive);
        }

        private T UI<T>(Func<T> read)
        {
            // Invoke runs the read on the window's thread, blocks until it ends, and returns the
            // result as object, hence the cast.
            return (T)_form.Invoke(read);
        }

        private void Do(Action act)
        {
            _form.Invoke(act);
        }

        private void Wait(Func<bool> done)
        {
            // Each poll runs the check on the window's thread. The assertion fails if it is still
            // false after 10 seconds.
            Assert.True(Pump(() => UI(done)));
        }

        private void Expect(string expected, string status)
        {
            // The result of Pump is ignored, so on timeout Assert.Equal reports the text that was
            // actually shown.
            Pump(() => UI(() => Status(status)) == expected);
            Assert.Equal(expected, UI(() => Status(status)));
        }

        private static bool Pump(Func<bool> done)
        {
            // Returns true at once if done already holds. Otherwise it polls every 10 ms and gives
            // up after 10 seconds on the calling thread.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > 10000) return false;
                Thread.Sleep(10);
            }
            return true;
        }

        private string Status(string name)
        {
            // Reads a private status label; callers must be on the window's thread, as through UI
            // or Wait.
            return Field<ToolStripStatusLabel>(_form, name).Text;
        }

        /// <summary>Passes a key to the form as a key press reaches it, before any control.</summary>
        private void Key(Keys keys)
        {
            Do(() =>
            {
                // ProcessCmdKey takes the message by reference, so it is passed through an object
                // array. The keys go in as keyData, and the return value is ignored.
                object[] args = { Message.Create(_form.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), keys };
                typeof(Form).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, args);
            });
        }

        /// <summary>Raises a mouse event of the image view's area, as the user's mouse does.</summary>
        private void Mouse(ImageView iv, string name, MouseButtons button, int x, int y, int delta)
        {
            // "On" plus the name gives a protected method such as OnMouseDown. Call finds it on
            // the base class that declares it, and the click count is 1.
            Do(() => Call(iv.ViewArea, "On" + name, new MouseEventArgs(button, 1, x, y, delta)));
        }

        private void Wheel(ImageView iv, Keys modifier)
        {
            // The modifier is held only around the wheel event, and the finally releases it even
            // if the event throws, so no key stays held for later steps.
            Keyboard.Hold(modifier);
            try { Mouse(iv, "MouseWheel", MouseButtons.None, 100, 100, -120); }
            finally { Keyboard.Hold(Keys.None); }
        }

        /// <summary>The left edge of a control of the form, in the form's client coordinates.</summary>
        private int Left(string name)
        {
            // Maps the control's top-left corner to screen coordinates and back into the form's.
            return UI(() => _form.PointToClient(Field<Control>(_form, name).PointToScreen(Point.Empty)).X);
        }

        private static T Field<T>(object target, string name)
        {
            // Only non-public instance fields are found; a wrong name gives a null FieldInfo and a
            // NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void Call(object target, string name, params object[] args)
        {
            MethodInfo method = null;
            // Walks up the base types one at a time, because DeclaredOnly finds only the methods
            // each type declares itself. If no type has the name, the type becomes null after
            // object and the loop throws.
            for (Type type = target.GetType(); method == null; type = type.BaseType)
            {
                method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            }
            method.Invoke(target, args);
        }
    }
}
