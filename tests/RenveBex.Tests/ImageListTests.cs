/*
 * Checks image-list and image-property behaviour at two levels. The first tests post requests
 * through a Harness, then read notices and CommandManager queries, relying on in-order handling to
 * know that earlier requests are done. The window tests start the whole program on an STA thread
 * of its own and reach private controls by reflection through Field. They run every read and
 * action on the UI thread with Invoke, through UI and Do, and poll with Wait until the window
 * shows the expected state, failing after 20 seconds. WithMainForm owns the program's lifetime and
 * its temporary settings folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RenveBex.Forms;
using RenveBex.Notice;
using RenveBex.Property;
using RenveBex.Request;
using Xunit;
using TabControl = Crownwood.Magic.Controls.TabControl;

namespace RenveBex.Tests
{
    /// <summary>
    /// Image list and property jobs: requests as OperationManager posts them, and the main window
    /// after the notices come back.
    /// </summary>
    public class ImageListTests
    {
        [Fact]
        public void AddGivesNextBlankImageAtTheEnd()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = Add(h);
                ImageDataInfo third = AddInfo(h);
                Assert.Equal("Image(3)", third.ImageName);
                // Frame indices follow add order from 0; a new image is blank and repeats once.
                Assert.Equal(new[] { 0, 1, 2 }, new[] { h.CM.GetFrameIndex(first), h.CM.GetFrameIndex(second), h.CM.GetFrameIndex(third.ImageID) });
                Assert.Equal(0, h.CM.GetPixelColorIndex(third.ImageID, 10, 5));
                Assert.Equal(1, h.CM.GetDuplicateCount(third.ImageID));
                Assert.True(h.CM.IsUpdated());
            }
        }

        [Fact]
        public void AddStopsAtFiftySixImages()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                // New gives one image, so 55 adds fill the document to 56.
                for (int count = 1; count < 56; count++)
                {
                    Add(h);
                }
                h.Post(new RMImageAdd(h.Notices, Harness.Width, Harness.Height, 96F, 96F));
                // The rename is a marker: with in-order handling, any notice from the rejected add
                // would arrive before the rename's notice.
                h.Post(new RMImageRename(h.Notices, first, "Last"));
                Assert.DoesNotContain(Until<NMImageRename>(h), n => n is NMImageAdd);
                // Image IDs follow on from first, so first + 55 is the last image added, found at
                // frame 55.
                Assert.Equal(55, h.CM.GetFrameIndex(first + 55));
            }
        }

        [Fact]
        public void RemoveDropsOnlyThatImage()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = Add(h);
                uint third = Add(h);
                h.Post(new RMImageRemove(h.Notices, second));
                Assert.Equal(second, h.WaitFor<NMImageRemove>().ImageID);
                // A removed image reports frame -1, and the later image moves up to frame 1.
                Assert.Equal(new[] { 0, -1, 1 }, new[] { h.CM.GetFrameIndex(first), h.CM.GetFrameIndex(second), h.CM.GetFrameIndex(third) });
                // Names are not renumbered after a removal.
                Assert.Equal("Image(3)", h.CM.GetImageName(third));
            }
        }

        [Fact]
        public void RenameKeepsTheNewName()
        {
            using (Harness h = new Harness())
            {
                uint id = h.New();
                h.Post(new RMImageRename(h.Notices, id, "Opening"));
                NMImageRename renamed = h.WaitFor<NMImageRename>();
                Assert.Equal(id, renamed.ImageID);
                Assert.Equal("Opening", renamed.ImageName);
                Assert.Equal("Opening", h.CM.GetImageName(id));
                Assert.True(h.CM.IsUpdated());
            }
        }

        [Fact]
        public void SequenceChangesFrameOrderAndExportOrder()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = Add(h);
                uint third = Add(h);
                // Count 4 on third, which the sequence moves to the front.
                h.Post(new RMImageDuplicateCount(h.Notices, third, 4));
                h.Post(new RMImageSequence(h.Notices, new[] { third, first, second }));
                Assert.Equal(new[] { third, first, second }, h.WaitFor<NMImageSequence>().Sequnece);
                // Each image's frame index is its place in the new sequence.
                Assert.Equal(new[] { 1, 2, 0 }, new[] { h.CM.GetFrameIndex(first), h.CM.GetFrameIndex(second), h.CM.GetFrameIndex(third) });

                string csv = Path.Combine(Path.GetTempPath(), "renvebex-list-" + Guid.NewGuid().ToString("N") + ".csv");
                try
                {
                    h.Post(new RMFileExportCsv(h.Notices, csv, Encoding.GetEncoding("Shift_JIS"), "0x", ""));
                    // The decide and its status wait only serve to wait until the export ahead of
                    // them is handled.
                    h.Run(new RMDataDecide(h.Notices, first), first);
                    // The .dup beside the CSV lists counts in the new frame order; blank lines are
                    // ignored.
                    Assert.Equal(new[] { "4", "1", "1" }, File.ReadAllLines(Path.ChangeExtension(csv, ".dup")).Where(l => l.Length > 0));
                }
                finally
                {
                    // Both files are deleted even when an assertion fails.
                    File.Delete(csv);
                    File.Delete(Path.ChangeExtension(csv, ".dup"));
                }
            }
        }

        [Fact]
        public void RepeatCountIsKeptAndPlayed()
        {
            using (Harness h = new Harness())
            {
                uint first = h.New();
                uint second = Add(h);
                h.Post(new RMImageDuplicateCount(h.Notices, second, 127));
                NMImageDuplicateCount changed = h.WaitFor<NMImageDuplicateCount>();
                Assert.Equal(second, changed.ImageID);
                Assert.Equal(127, changed.DuplicateCount);
                Assert.Equal(127, h.CM.GetDuplicateCount(second));

                h.Post(new RMAnimationData(h.Notices, 48, 48, 2));
                NMAnimationData data = h.WaitFor<NMAnimationData>();
                Assert.Equal(2, data.Images.Length);
                // Counts come back per image in frame order: 1 for first and 127 for second.
                Assert.Equal(new[] { 1, 127 }, data.DuplicateCount);
            }
        }

        [Fact]
        public void MainWindowListAndTabsFollowAddRemoveReorderAndShow()
        {
            WithMainForm(form =>
            {
                // The list view and the toolbar buttons are private fields of the image list box,
                // which is itself a private field of the form.
                ListView list = Field<ListView>(Field<object>(form, "_image_list_box"), "lvImage");
                TabControl tabs = Field<TabControl>(form, "_image_tab");
                // The program starts with one image, so two adds give three, and the newest is
                // shown in its tab.
                Do(form, () => { Click(form, "tsbAdd"); Click(form, "tsbAdd"); });
                Wait(form, () => list.Items.Count == 3 && tabs.SelectedTab.Title == "Image(3)");
                Assert.Equal(new[] { "Image(1)", "Image(2)", "Image(3)" }, UI(form, () => Tabs(tabs)));
                // The grid shows the newest image, at index 2.
                Assert.Equal(2, UI(form, () => Property(form).Index));

                // Removes Image(1).
                Do(form, () => { list.Items[0].Selected = true; Click(form, "tsbRemove"); });
                Wait(form, () => list.Items.Count == 2);
                Assert.Equal(new[] { "Image(2)", "Image(3)" }, UI(form, () => Items(list)));
                Assert.Equal(new[] { "Image(2)", "Image(3)" }, UI(form, () => Tabs(tabs)));
                // The shown image moved up one place when the first one went.
                Assert.Equal(1, UI(form, () => Property(form).Index));

                // Selects Image(3), the second item, and moves it up one place.
                Do(form, () => { list.Items[1].Selected = true; Click(form, "tsbPrevious"); });
                Wait(form, () => list.Items[0].Text == "Image(3)");
                Assert.Equal(new[] { "Image(3)", "Image(2)" }, UI(form, () => Items(list)));
                Assert.Equal(0, UI(form, () => Property(form).Index));

                // A closed tab comes back when its image is shown from the list.
                Do(form, () => { tabs.TabPages.Remove(tabs.SelectedTab); form.OM.ImageDataShow((uint)list.Items[0].Tag); });
                // The tab count returns to 2 once the image is shown again, and its tab is the
                // selected one.
                Wait(form, () => tabs.TabPages.Count == 2);
                Assert.Equal("Image(3)", UI(form, () => tabs.SelectedTab.Title));
            });
        }

        [Fact]
        public void PropertyRenameAndCountShowEverywhereAndIgnoreBadValues()
        {
            WithMainForm(form =>
            {
                ListView list = Field<ListView>(Field<object>(form, "_image_list_box"), "lvImage");
                TabControl tabs = Field<TabControl>(form, "_image_tab");
                // Read on the UI thread; its ImageID names the image shown.
                ImageProperty property = UI(form, () => Property(form));
                uint id = property.ImageID;
                // All four sets run in one UI call. The empty name and the counts 128 and 0 leave
                // the image as it was, and only "Intro" reaches the list, the tab and the worker.
                Do(form, () => { property.Name = ""; property.Count = 128; property.Count = 0; property.Name = "Intro"; });
                Wait(form, () => list.Items[0].Text == "Intro");
                Assert.Equal("Intro", UI(form, () => tabs.SelectedTab.Title));
                Assert.Equal("Intro", form.CM.GetImageName(id));
                // Still the default 1 after 128 and 0.
                Assert.Equal(1, form.CM.GetDuplicateCount(id));

                // A rename from the list shows in the property grid too.
                Do(form, () => form.OM.ImageDataRename(id, "Title"));
                // Property reads the grid afresh on each poll, so the wait ends once the grid
                // shows the name set from the list.
                Wait(form, () => Property(form).Name == "Title");
                Assert.Equal("Title", UI(form, () => tabs.SelectedTab.Title));

                // A valid count reaches both the grid and the worker.
                Do(form, () => Property(form).Count = 9);
                Wait(form, () => Property(form).Count == 9 && form.CM.GetDuplicateCount(id) == 9);
                // Reset in the grid's menu goes back to the default count.
                Do(form, () => TypeDescriptor.GetProperties(Property(form))["Count"].ResetValue(Property(form)));
                // Resetting through the type descriptor returns the count to 1 in the grid and in
                // the worker.
                Wait(form, () => Property(form).Count == 1 && form.CM.GetDuplicateCount(id) == 1);
            });
        }

        private static ImageDataInfo AddInfo(Harness h)
        {
            h.Post(new RMImageAdd(h.Notices, Harness.Width, Harness.Height, 96F, 96F));
            return h.WaitFor<NMImageAdd>().ImageInfo[0];
        }

        private static uint Add(Harness h)
        {
            return AddInfo(h).ImageID;
        }

        /// <summary>Collects every notice up to and including the first T.</summary>
        private static List<NoticeMessage> Until<T>(Harness h) where T : NoticeMessage
        {
            // Unlike Harness.WaitFor, nothing is dropped, so the caller sees every notice up to T;
            // an empty poll sleeps 5 ms.
            List<NoticeMessage> seen = new List<NoticeMessage>();
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 20000)
            {
                NoticeMessage message = h.Notices.GetMessage();
                if (message == null) { Thread.Sleep(5); continue; }
                seen.Add(message);
                if (message is T) return seen;
            }
            throw new TimeoutException(typeof(T).Name);
        }

        /// <summary>
        /// Runs the program as Program.Main does, on its own STA thread (ExecuteAssembly also makes
        /// it the entry assembly, which the cursors are read from), with its own settings folder so
        /// no saved layout is read. The body reaches the window through UI() and Do(); closing
        /// skips the save prompt and the config files.
        /// </summary>
        private static void WithMainForm(Action<MainForm> body)
        {
            // The old value is restored in finally; pointing XDG_CONFIG_HOME at an empty new
            // folder leaves the program no saved settings.
            string old_config_home = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            string config_home = Path.Combine(Path.GetTempPath(), "renvebex-list-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(config_home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config_home);
            // ExecuteAssembly blocks its thread for as long as the program runs, so the body runs
            // on the calling thread instead.
            Thread ui = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(typeof(MainForm).Assembly.Location));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            MainForm form = null;
            try
            {
                // Application.OpenForms is polled directly because form is not yet known, so Wait
                // cannot Invoke on it.
                Pump(() => (form = Application.OpenForms.OfType<MainForm>().FirstOrDefault()) != null);
                // Ready once visible with a selected image tab; the ?. covers the tab field still
                // being null.
                Wait(form, () => form.Visible && Field<TabControl>(form, "_image_tab")?.SelectedTab != null);
                body(form);
            }
            finally
            {
                if (form != null)
                {
                    Do(form, () =>
                    {
                        // A delegate for the same form and private method compares equal to the
                        // one the form added, so this removes the closing handler.
                        form.FormClosing -= (FormClosingEventHandler)Delegate.CreateDelegate(typeof(FormClosingEventHandler), form, "MainForm_FormClosing");
                        form.CM.Stop();
                        form.Close();
                    });
                }
                // Waits up to 10 seconds for the program to return before the settings folder is
                // restored and deleted.
                ui.Join(10000);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old_config_home);
                Directory.Delete(config_home, true);
            }
        }

        private static T UI<T>(MainForm form, Func<T> read)
        {
            // Invoke runs read on the UI thread and returns its result as object, cast back to T.
            return (T)form.Invoke(read);
        }

        private static void Do(MainForm form, Action act)
        {
            form.Invoke(act);
        }

        private static void Wait(MainForm form, Func<bool> done)
        {
            // Each poll runs the condition on the UI thread.
            Pump(() => UI(form, done));
        }

        private static void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // Polls every 10 ms and fails the test after 20 seconds.
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out");
                Thread.Sleep(10);
            }
        }

        private static void Click(MainForm form, string button)
        {
            // Callers run this inside Do, so the click happens on the UI thread.
            Field<ToolStripButton>(Field<object>(form, "_image_list_box"), button).PerformClick();
        }

        private static ImageProperty Property(MainForm form)
        {
            return (ImageProperty)Field<PropertyGrid>(form, "_property_box").SelectedObject;
        }

        private static string[] Items(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private static string[] Tabs(TabControl tabs)
        {
            return tabs.TabPages.Select(p => p.Title).ToArray();
        }

        private static T Field<T>(object owner, string name)
        {
            // Looks up a non-public instance field on the object's runtime type. A wrong name
            // gives null from GetField, and GetValue then throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }
    }
}
