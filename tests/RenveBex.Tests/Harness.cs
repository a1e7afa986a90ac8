using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RenveBex.Command;
using RenveBex.DataModel;
using RenveBex.Notice;
using RenveBex.Request;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenveBex.Tests
{
    /// <summary>
    /// Runs a CommandManager as MainForm does: Initialize, Start, requests on RequestQueue and
    /// notices read back from a response queue.
    /// </summary>
    class Harness : IDisposable
    {
        public const int Width = 400;
        public const int Height = 300;

        public CommandManager CM { get; private set; }
        public MessageManager<NoticeMessage> Notices { get; private set; }
        public PaintPalette Palette;

        public Harness()
        {
            CM = new CommandManager();
            byte main, sub;
            CM.Initialize(out Palette, out main, out sub);
            CM.Start();
            Notices = new MessageManager<NoticeMessage>();
        }

        public void Post(RequestMessage request)
        {
            CM.RequestQueue.Post(request);
        }

        /// <summary>Waits for the next notice of type T, dropping the others.</summary>
        public T WaitFor<T>() where T : NoticeMessage
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 20000)
            {
                NoticeMessage message = Notices.GetMessage();
                if (message is T) return (T)message;
                if (message == null) Thread.Sleep(5);
            }
            throw new TimeoutException(typeof(T).Name);
        }

        /// <summary>Posts a request, then decides it as the tools do, and waits for both.</summary>
        public void Run(RequestMessage request, uint image_id)
        {
            Post(request);
            Post(new RMDataDecide(Notices, image_id));
            WaitFor<NMViewStatus>();
        }

        public uint New()
        {
            Post(new RMFileNew(Notices, Width, Height, 96F, 96F));
            return WaitFor<NMImageAdd>().ImageInfo[0].ImageID;
        }

        public void Dispose()
        {
            CM.Stop();
            Thread.Sleep(20);
        }
    }

    static class Keyboard
    {
        /// <summary>
        /// Holds down the modifier keys that Control.ModifierKeys reads, by setting the key state
        /// that Mono's X11 driver keeps from the key presses that reach the program.
        /// </summary>
        public static void Hold(Keys modifiers)
        {
            const BindingFlags Any = BindingFlags.Static | BindingFlags.NonPublic;
            object keyboard = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms").GetField("Keyboard", Any).GetValue(null);
            byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            state[0x10] = (byte)((modifiers & Keys.Shift) != 0 ? 0x80 : 0);
            state[0x11] = (byte)((modifiers & Keys.Control) != 0 ? 0x80 : 0);
            state[0x12] = (byte)((modifiers & Keys.Alt) != 0 ? 0x80 : 0);
        }
    }
}
