/*
 * Exercises the tool and help commands that open forms, dialogs or outside processes, checking
 * what they show and what they start. Modal dialogs are caught by a WinForms timer in WhileModal,
 * which hands each new one to the test to read and close. Pump keeps messages flowing until a
 * condition holds or ten seconds pass. Outside effects are observed through small shell scripts:
 * one placed on PATH records what would have been opened, and one written as the writer executable
 * leaves a marker file. The start-up test runs the whole program in a separate AppDomain and
 * watches its forms from a background thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RenveBex.Forms;
using RenveBex.Notice;
using RenveBex.Request;
using Xunit;

namespace RenveBex.Tests
{
    /// <summary>
    /// The tool and help jobs: animation viewer, progress dialog, data writer, help, about and
    /// splash, driven through the form's own handlers.
    /// </summary>
    public class ToolTests
    {
        [Fact]
        public void SplashShowsNameAndVersionUntilTheMainWindowShows()
        {
            // The program runs in its own domain, where it is the entry assembly (the cursors are
            // loaded from it); a watcher thread started there records what is on screen.
            string folder = ProgramFolder();
            // The temporary folder becomes XDG_CONFIG_HOME for the run, so any configuration
            // written under that standard lands in a folder that is deleted afterwards.
            string config = TempFolder();
            string old_config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // With ApplicationBase set to the build output, the program's dependencies and
            // resources resolve from there.
            AppDomain domain = AppDomain.CreateDomain("RenveBex", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // DoCallBack starts the watcher inside the new domain before the program runs. It
                // must come first, because ExecuteAssembly blocks until the program's Main
                // returns.
                domain.DoCallBack(WatchStartUp);
                domain.ExecuteAssembly(Path.Combine(folder, "RenveBex.exe"));
                // If the watcher never saw the main window, nothing was stored under "seen", and
                // the cast yields null, which fails this assert.
                Assert.Equal(new[] { "RenveBex", "Version 1.0.0.0", "splash closed" }, (string[])domain.GetData("seen"));
            }
            finally
            {
                // The domain is unloaded before the environment is restored.
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old_config);
                Directory.Delete(config, true);
            }
        }

        /// <summary>
        /// Runs in the program's domain: records the splash labels while the splash is up, checks
        /// that it is gone once the main window shows, then closes the main window.
        /// </summary>
        private static void WatchStartUp()
        {
            Thread watcher = new Thread(() => {
                List<string> seen = new List<string>();
                Form splash = null;
                Stopwatch watch = Stopwatch.StartNew();
                // The watcher gives up after 15 seconds without storing anything.
                while (watch.ElapsedMilliseconds < 15000)
                {
                    Form[] forms;
                    // The form list is copied so it can be scanned while the UI thread opens or
                    // closes forms. If the copy meets a concurrent change, it retries at once.
                    try { forms = new ArrayList(Application.OpenForms).ToArray(typeof(Form)) as Form[]; }
                    catch (InvalidOperationException) { continue; }
                    foreach (Form f in forms)
                    {
                        // The splash labels are read only once, from the first visible splash
                        // form.
                        if (splash == null && f is SplashDialog && f.Visible)
                        {
                            splash = f;
                            seen.Add(Get<Label>(f, "lblApplicationName").Text);
                            seen.Add(Get<Label>(f, "lblVersion").Text);
                        }
                        // The main window counts as ready only when it is visible, has no progress
                        // dialog open and holds at least one image tab.
                        if (f is MainForm && f.Visible && Get<ProgressDialog>(f, "_progress_dialog") == null
                            && Get<Crownwood.Magic.Controls.TabControl>(f, "_image_tab")?.TabPages.Count > 0)
                        {
                            // "splash closed" needs both that the splash was seen and that it has
                            // been disposed by the time the main window is ready.
                            seen.Add(splash != null && splash.IsDisposed ? "splash closed" : "splash open");
                            AppDomain.CurrentDomain.SetData("seen", seen.ToArray());
                            // The form is closed through BeginInvoke, so Close runs on the form's
                            // own UI thread. That ends the program's message loop and
                            // ExecuteAssembly.
                            f.BeginInvoke(new MethodInvoker(f.Close));
                            return;
                        }
                    }
                    Thread.Sleep(5);
                }
            });
            // As a background thread, the watcher cannot keep the domain alive if it times out.
            watcher.IsBackground = true;
            watcher.Start();
        }

        [Fact]
        public void AnimationViewerPlaysTheFramesInSequenceForTheirCounts()
        {
            NMAnimationData data;
            DataModel.PaintPalette palette;
            using (Harness h = new Harness())
            {
                palette = h.Palette;
                // Three images are made. Image i is filled with colour i + 1 and given duplicate
                // count i + 1, so both show where each frame comes from.
                uint[] ids = { h.New(), AddImage(h), AddImage(h) };
                for (int i = 0; i < 3; i++)
                {
                    h.Run(new RMPaintFill(h.Notices, ids[i], Harness.Width, Harness.Height, 0, 0, (byte)(i + 1)), ids[i]);
                    h.Post(new RMImageDuplicateCount(h.Notices, ids[i], i + 1));
                    h.WaitFor<NMImageDuplicateCount>();
                }
                h.Post(new RMAnimationData(h.Notices, 120, 120, 4));
                // The animation data is built with a Private progress counter.
                Assert.Equal(ProgressCounterCode.Private, h.WaitFor<NMProgressShow>().CounterType);
                data = h.WaitFor<NMAnimationData>();
                Assert.Equal(4, h.CM.ProgressCount);
                Assert.Equal(4, h.CM.ProgressValue);
            }
            // In sequence order: each frame is filled with its own colour and has its own count.
            Assert.Equal(new[] { 1, 2, 3 }, data.DuplicateCount);
            Assert.Equal(new[] { palette[1].ToArgb(), palette[2].ToArgb(), palette[3].ToArgb() },
                Array.ConvertAll(data.Images, image => ((Bitmap)image).GetPixel(60, 12).ToArgb()));

            // The form shows them with their number; each timer tick lasts one count of the frame
            // shown.
            List<string> shown = new List<string>();
            using (MainForm form = new MainForm())
            {
                WhileModal(() => Call(form, "ShowAnimationViewer", data.Images, data.DuplicateCount), dialog => {
                    PictureBox picture = Get<PictureBox>(dialog, "pbImage");
                    Label number = Get<Label>(dialog, "lblNumber");
                    Action record = () => shown.Add(Array.IndexOf(data.Images, picture.Image) + " " + number.Text);
                    record();
                    // Six ticks trace the counts. Frame 0 lasts 1 tick, frame 1 lasts 2 and frame
                    // 2 lasts 3, so after the ticks the frames shown are 1, 1, 2, 2, 2 and then 0
                    // again.
                    for (int tick = 0; tick < 6; tick++)
                    {
                        Call(dialog, "timer_Tick", null, EventArgs.Empty);
                        record();
                    }
                    // Back from frame 0 wraps to frame 2, and Next from frame 2 wraps to frame 0.
                    Get<Button>(dialog, "btnPrev").PerformClick();
                    record();
                    Get<Button>(dialog, "btnNext").PerformClick();
                    record();
                    dialog.Close();
                });
            }
            // Each entry is the index of the frame shown and the number label, for example "2 3/3"
            // for the third of three frames.
            Assert.Equal(new[] { "0 1/3", "1 2/3", "1 2/3", "2 3/3", "2 3/3", "2 3/3", "0 1/3", "2 3/3", "0 1/3" }, shown);
        }

        [Fact]
        public void AnimationViewerDoesNotOpenWithoutImages()
        {
            NMAnimationData data;
            using (Harness h = new Harness())
            {
                // Before any New there is no image in the sequence.
                h.Post(new RMAnimationData(h.Notices, 120, 120, 4));
                data = h.WaitFor<NMAnimationData>();
                // A frame that cannot be drawn, here at size 0, comes back empty.
                h.New();
                h.Post(new RMAnimationData(h.Notices, 0, 0, 4));
                // A frame that cannot be drawn still keeps its place in the array, as a null.
                Assert.Equal(new Image[] { null }, h.WaitFor<NMAnimationData>().Images);
            }
            Assert.Empty(data.Images);
            using (MainForm form = new MainForm())
            {
                // ShowAnimationViewer must return without opening any modal form when there are no
                // images.
                List<Form> opened = WhileModal(() => Call(form, "ShowAnimationViewer", data.Images, data.DuplicateCount), dialog => dialog.Close());
                Assert.Empty(opened);
            }
        }

        [Fact]
        public void ProgressDialogShowsWhileTheViewerDataIsMadeAndClosesBeforeTheViewer()
        {
            List<Form> opened = new List<Form>();
            // The run ends once two modal forms have opened and the second one, the viewer closed
            // below, has been disposed.
            ThroughMainForm(queue => new RMAnimationData(queue, 120, 120, 4),
                () => opened.Count == 2 && opened[1].IsDisposed,
                dialog => {
                    opened.Add(dialog);
                    if (dialog is AnimationViewerDialog) dialog.Close();
                });
            Assert.IsType<ProgressDialog>(opened[0]);
            // The progress dialog shows the preparing status text while the frames are made.
            Assert.Equal(Resource.STATUS_PREPARING, ((ProgressDialog)opened[0]).Info);
            Assert.True(opened[0].IsDisposed);
            // The update timer being off shows the progress dialog shut down fully, not just
            // hidden.
            Assert.False(Get<System.Windows.Forms.Timer>(opened[0], "_update_timer").Enabled);
            Assert.IsType<AnimationViewerDialog>(opened[1]);
        }

        [Fact]
        public void AFailedExportIsReportedAsAFailure()
        {
            List<string> texts = new List<string>();
            // The target sits in a randomly named folder that is never created, so the export must
            // fail.
            ThroughMainForm(queue => new RMFileExportBin(queue, Path.Combine(Path.GetTempPath(), "no-such-folder-" + Guid.NewGuid().ToString("N"), "x.bin")),
                () => texts.Count > 0,
                dialog => {
                    texts.Add(Get<string>(dialog, "msgbox_text"));
                    dialog.Close();
                });
            // Exactly one message box must appear, and its text starts with the export failure
            // message.
            Assert.StartsWith("エクスポートに失敗しました.", Assert.Single(texts));
        }

        [Fact]
        public void DataWriterStartsFromTheWriterFolderOrSaysItIsNotFound()
        {
            string folder = TempFolder();
            try
            {
                using (MainForm form = new MainForm())
                {
                    // No writer folder set and none beside the program: the message names it.
                    Set(form, "_execute_folder", folder);
                    Assert.Equal(new[] { "PrironorDataWriter.exe が見つかりませんでした." },
                        MessagesOf(() => Call(form, "OnToolDataWriter", null, EventArgs.Empty)));

                    // A configured writer folder is used before the program's folder; the writer
                    // here only leaves a mark and ends.
                    string writer_folder = Path.Combine(folder, "writer");
                    string marker = Path.Combine(folder, "started");
                    Directory.CreateDirectory(writer_folder);
                    // The script only creates the marker file, so the test can see that the
                    // process was started.
                    Script(Path.Combine(writer_folder, "PrironorDataWriter.exe"), "touch '" + marker + "'");
                    Set(form, "_data_writer_folder", writer_folder);
                    // A successful start shows no message box. The process runs on its own, so the
                    // marker is waited for next.
                    Assert.Empty(MessagesOf(() => Call(form, "OnToolDataWriter", null, EventArgs.Empty)));
                    Assert.True(Pump(() => File.Exists(marker)));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void HelpOpensTheManualBesideTheProgramOrSaysItIsNotFound()
        {
            using (MainForm form = new MainForm())
            {
                string program_folder = ProgramFolder();
                // The real build output is used here, so a manual/index.html must exist there for
                // the first check to pass.
                Set(form, "_execute_folder", program_folder);
                Assert.Equal(Path.Combine(program_folder, "manual", "index.html"),
                    OpenedBy(() => Assert.Empty(MessagesOf(() => Call(form, "OnHelpHelp", null, EventArgs.Empty)))));

                // A folder that does not exist has no manual, so the handler shows the not-found
                // message and opens nothing.
                Set(form, "_execute_folder", Path.Combine(program_folder, "none"));
                Assert.Equal(new[] { Resource.MESSAGE_HELP_NOT_FOUND },
                    MessagesOf(() => Call(form, "OnHelpHelp", null, EventArgs.Empty)));
            }
        }

        [Fact]
        public void AboutShowsNameVersionCompanyCopyrightAndTheLinks()
        {
            string[] texts = null;
            string opened = null;
            using (MainForm form = new MainForm())
            {
                Call(form, "InitializeField");
                WhileModal(() => Call(form, "OnHelpAbout", null, EventArgs.Empty), dialog => {
                    texts = Array.ConvertAll(new[] { "lblApplicationName", "lblVersion", "lblCompany", "lblCopyright",
                        "llbFenbetoPrironor", "llbDotnetmagic" }, name => Get<Control>(dialog, name).Text);
                    opened = OpenedBy(() => Call(dialog, "llbDotnetmagic_LinkClicked", null, null));
                    dialog.Close();
                });
            }
            // GetRawConstantValue reads the private constant from its metadata, so the expected
            // link text and the opened address come from the dialog's own source.
            string magic_url = (string)typeof(AboutDialog).GetField("MAGIC_LIBRARY_URL",
                BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();
            Assert.Equal(new[] { "RenveBex", "Version 1.0.0.0", "Produced by RenveBex Project",
                "Copyright (C) RenveBex Project", "Prironor のページ", magic_url }, texts);
            Assert.Equal(magic_url, opened);
        }

        // ---- helpers ----

        private static uint AddImage(Harness h)
        {
            // This adds an image next to the ones already made, unlike Harness.New.
            h.Post(new RMImageAdd(h.Notices, Harness.Width, Harness.Height, 96F, 96F));
            return h.WaitFor<NMImageAdd>().ImageInfo[0].ImageID;
        }

        /// <summary>
        /// Runs body; each modal form that opens meanwhile is handed once to on_modal, which may
        /// close it. Returns the modal forms in the order they opened.
        /// </summary>
        private static List<Form> WhileModal(Action body, Action<Form> on_modal)
        {
            List<Form> seen = new List<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            // The timer fires on the UI thread only while a message loop runs. That is a modal
            // dialog's own loop or Pump's DoEvents, so body must run one.
            timer.Tick += (s, e) => {
                foreach (Form f in new ArrayList(Application.OpenForms))
                {
                    // seen keeps a form that stays open from being handed to on_modal again on
                    // later ticks.
                    if (f.Modal && f.Visible && !seen.Contains(f))
                    {
                        seen.Add(f);
                        on_modal(f);
                    }
                }
            };
            timer.Start();
            try
            {
                body();
            }
            finally
            {
                // The timer is stopped in finally, so a throwing body does not leave it firing
                // into later tests.
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// Joins a MainForm to a worker with one new image, as the program does, posts the request
        /// made for the form's notice queue, and runs the form's MessageProc, which its timer runs,
        /// until done; each modal form that opens is handed to on_modal.
        /// </summary>
        private static void ThroughMainForm(Func<MessageManager<NoticeMessage>, RequestMessage> request, Func<bool> done, Action<Form> on_modal)
        {
            using (Harness h = new Harness())
            using (MainForm form = new MainForm())
            {
                h.New();
                // The form gets its own queue, and the request is built for that queue, so the
                // notices it causes reach the form's MessageProc.
                MessageManager<NoticeMessage> queue = new MessageManager<NoticeMessage>();
                // CM and NoticeQueue are properties here, so they are set with SetProperty rather
                // than Set.
                SetProperty(form, "CM", h.CM);
                SetProperty(form, "NoticeQueue", queue);
                h.Post(request(queue));
                WhileModal(() => Pump(() => {
                    // Each pass hands the notices that have arrived to the form, which may open
                    // the progress dialog, the viewer or a message box.
                    form.MessageProc();
                    return done();
                }), on_modal);
            }
        }

        /// <summary>Runs body and returns the texts of the message boxes it showed, closing them.</summary>
        private static List<string> MessagesOf(Action body)
        {
            List<string> texts = new List<string>();
            WhileModal(body, dialog => {
                // msgbox_text is a private field read from each message box before it is closed.
                texts.Add(Get<string>(dialog, "msgbox_text"));
                dialog.Close();
            });
            return texts;
        }

        private static bool Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // done is checked before every pass, and the loop stops after 10 seconds.
            while (!done() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // done is checked once more, so the caller learns whether the condition held or the
            // wait ran out.
            return done();
        }

        /// <summary>
        /// Runs body with a stand-in xdg-open on the PATH, which records what it was asked to open
        /// instead of starting a browser, and returns that.
        /// </summary>
        private static string OpenedBy(Action body)
        {
            string folder = TempFolder();
            string marker = Path.Combine(folder, "opened");
            // The script writes its first argument to the marker file.
            Script(Path.Combine(folder, "xdg-open"), "echo \"$1\" > '" + marker + "'");
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first on PATH means a lookup of xdg-open finds this script before
            // any other. The colon separator is the Unix form.
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                body();
                // The wait also requires a non-empty file, because the shell may create the marker
                // before echo has written to it.
                Pump(() => File.Exists(marker) && new FileInfo(marker).Length > 0);
                // null means nothing was opened within the wait.
                return File.Exists(marker) ? File.ReadAllText(marker).Trim() : null;
            }
            finally
            {
                // PATH is restored even when body throws.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>The build output that holds RenveBex.exe (not the runner's shadow copy).</summary>
        private static string ProgramFolder()
        {
            // CodeBase keeps the assembly's original location, while Location can point to a copy
            // that lacks the manual and the executable's neighbours.
            return Path.GetDirectoryName(new Uri(typeof(MainForm).Assembly.CodeBase).LocalPath);
        }

        private static string TempFolder()
        {
            // A new GUID in each name keeps parallel or repeated runs from sharing a folder.
            string folder = Path.Combine(Path.GetTempPath(), "renvebex-tools-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static void Script(string path, string command)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + command + "\n");
            // The file is made executable and waited on, so it can be run as soon as Script
            // returns.
            Process.Start("chmod", "+x '" + path + "'").WaitForExit();
        }

        private static T Get<T>(object target, string name)
        {
            // Unlike PaintTests' Get, this one reaches only non-public instance fields.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        private static void SetProperty(object target, string name, object value)
        {
            target.GetType().GetProperty(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        private static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
