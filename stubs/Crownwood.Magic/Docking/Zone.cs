// A small stand-in for the Crownwood.Magic docking/tab library, written for this program.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Docking {
    /// <summary>
    /// Where a content is docked.
    /// </summary>
    public enum State {
        DockLeft,
        DockRight
    }

    /// <summary>
    /// A side panel of the form, holding docked windows stacked top to bottom with equal
    /// heights. A splitter next to it lets the user change its width.
    /// </summary>
    public class Zone : Panel {
        private readonly List<WindowContent> _windows = new List<WindowContent>();

        internal Zone(State side, int width) {
            Side = side;
            Dock = (side == State.DockLeft) ? DockStyle.Left : DockStyle.Right;
            Width = width;
            Visible = false;
            Splitter = new Splitter();
            Splitter.Dock = Dock;
            Splitter.Visible = false;
        }

        internal State Side { get; }

        internal Splitter Splitter { get; }

        internal IList<WindowContent> Windows {
            get { return _windows; }
        }

        internal void Insert(WindowContent window, int index) {
            _windows.Insert(System.Math.Max(0, System.Math.Min(index, _windows.Count)), window);
            window.ParentZone = this;
            Controls.Add(window);
            UpdateVisibility();
        }

        internal void Remove(WindowContent window) {
            _windows.Remove(window);
            window.ParentZone = null;
            Controls.Remove(window);
            UpdateVisibility();
        }

        /// <summary>Shows the zone and its splitter while at least one window is shown.</summary>
        internal void UpdateVisibility() {
            bool any = _windows.Exists(w => w.Shown);
            Visible = any;
            Splitter.Visible = any;
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e) {
            base.OnLayout(e);
            List<WindowContent> shown = _windows.FindAll(w => w.Shown);
            int top = 0;
            for (int i = 0; i < shown.Count; i++) {
                int height = (ClientSize.Height - top) / (shown.Count - i);
                shown[i].SetBounds(0, top, ClientSize.Width, height);
                top += height;
            }
        }
    }

    /// <summary>
    /// The docked window of one content: a caption bar above the content's control.
    /// </summary>
    public class WindowContent : Panel {
        private readonly Content _content;
        private readonly Panel _caption = new Panel();
        private readonly Label _title = new Label();
        private readonly Label _close = new Label();

        internal WindowContent(DockingManager manager, Content content, Font font) {
            _content = content;
            _caption.Dock = DockStyle.Top;
            _caption.Height = font.Height + 6;
            _caption.BackColor = SystemColors.ActiveCaption;
            _title.Dock = DockStyle.Fill;
            _title.Font = font;
            _title.ForeColor = SystemColors.ActiveCaptionText;
            _title.TextAlign = ContentAlignment.MiddleLeft;
            _close.Dock = DockStyle.Right;
            _close.Width = _caption.Height;
            _close.Text = "x";
            _close.ForeColor = SystemColors.ActiveCaptionText;
            _close.TextAlign = ContentAlignment.MiddleCenter;
            _close.Click += delegate { manager.HideContent(content); };
            _caption.Controls.Add(_title);
            _caption.Controls.Add(_close);

            content.Control.Dock = DockStyle.Fill;
            Controls.Add(content.Control);
            Controls.Add(_caption);
            UpdateCaption();
        }

        /// <summary>The zone the window is docked in.</summary>
        public Zone ParentZone { get; internal set; }

        internal Content Content {
            get { return _content; }
        }

        /// <summary>Whether the window is shown; unlike Visible, true while the form is hidden.</summary>
        internal bool Shown { get; private set; }

        internal void SetShown(bool shown) {
            Shown = shown;
            Visible = shown;
            ParentZone?.UpdateVisibility();
        }

        internal void UpdateCaption() {
            _caption.Visible = _content.CaptionBar;
            _title.Text = _content.FullTitle;
            _close.Visible = _content.CloseButton;
        }

        /// <summary>Takes the content's control out of the window and disposes the window.</summary>
        internal void Release() {
            Controls.Remove(_content.Control);
            Dispose();
        }
    }
}
