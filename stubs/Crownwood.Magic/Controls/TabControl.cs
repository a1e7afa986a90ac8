// A small stand-in for the Crownwood.Magic docking/tab library, written for this program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Controls {
    /// <summary>
    /// Tab control made of a header strip (one label per page and a close button) above a
    /// panel that shows the control of the selected page.
    /// </summary>
    public class TabControl : Control {
        public enum VisualAppearance {
            MultiDocument
        }

        private readonly FlowLayoutPanel _headers;
        private readonly Panel _content;
        private TabPage _selected;

        public TabControl() {
            TabPages = new TabPageCollection(this);

            // The page controls all keep the size of the content panel, hidden or not, so a
            // page that is not selected yet can already be measured.
            _content = new Panel();
            _content.Dock = DockStyle.Fill;
            _content.Layout += delegate {
                foreach (Control control in _content.Controls) {
                    control.Bounds = _content.ClientRectangle;
                }
            };

            Panel strip = new Panel();
            strip.Dock = DockStyle.Top;
            strip.Height = Font.Height + 10;
            _headers = new FlowLayoutPanel();
            _headers.Dock = DockStyle.Fill;
            _headers.WrapContents = false;
            Label close = CreateHeader("x");
            close.AutoSize = false;
            close.Dock = DockStyle.Right;
            close.Width = strip.Height;
            close.Margin = Padding.Empty;
            close.Click += delegate { ClosePressed?.Invoke(this, EventArgs.Empty); };
            strip.Controls.Add(_headers);
            strip.Controls.Add(close);

            // The Fill panel is added first so the strip, added last, is docked first.
            Controls.Add(_content);
            Controls.Add(strip);
        }

        /// <summary>Raised when the close button of the header strip is clicked.</summary>
        public event EventHandler ClosePressed;

        /// <summary>Raised when the selected page changes.</summary>
        public event EventHandler SelectionChanged;

        public VisualAppearance Appearance { get; set; }

        public VisualStyle Style { get; set; }

        public bool IDEPixelArea { get; set; }

        public bool IDEPixelBorder { get; set; }

        public TabPageCollection TabPages { get; }

        /// <summary>The selected page, or null when there is none.</summary>
        public TabPage SelectedTab {
            get { return _selected; }
            set {
                if (value != null && TabPages.IndexOf(value) >= 0) {
                    Select(value);
                }
            }
        }

        /// <summary>The index of the selected page, or -1 when there is none.</summary>
        public int SelectedIndex {
            get { return TabPages.IndexOf(_selected); }
        }

        internal void Attach(TabPage page) {
            Label header = CreateHeader(page.Title);
            header.Click += delegate { Select(page); };
            page.Header = header;
            _headers.Controls.Add(header);

            page.Control.Dock = DockStyle.None;
            page.Control.Visible = false;
            page.Control.Bounds = _content.ClientRectangle;
            _content.Controls.Add(page.Control);
            if (_selected == null) {
                Select(page);
            }
            else {
                UpdateHeaders();
            }
        }

        internal void Detach(TabPage page) {
            _headers.Controls.Remove(page.Header);
            page.Header.Dispose();
            page.Header = null;
            _content.Controls.Remove(page.Control);
        }

        /// <summary>Called after a page was removed from position <paramref name="index"/>.</summary>
        internal void OnRemoved(TabPage page, int index) {
            if (page == _selected) {
                int count = TabPages.Count;
                Select(count > 0 ? TabPages[Math.Min(index, count - 1)] : null);
            }
        }

        private void Select(TabPage page) {
            TabPage old = _selected;
            _selected = page;
            if (old != null && old != page) {
                old.Control.Visible = false;
            }
            if (page != null) {
                page.Control.Visible = true;
            }
            UpdateHeaders();
            if (old != page) {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void UpdateHeaders() {
            foreach (TabPage page in TabPages) {
                page.Header.BackColor = (page == _selected) ? SystemColors.Window : SystemColors.ControlLight;
            }
        }

        private static Label CreateHeader(string text) {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.BorderStyle = BorderStyle.FixedSingle;
            label.Padding = new Padding(6, 3, 6, 3);
            label.Margin = new Padding(0, 2, 2, 0);
            label.TextAlign = ContentAlignment.MiddleCenter;
            // Under Mono, GDI text rendering leaves a padded AutoSize label blank.
            label.UseCompatibleTextRendering = true;
            return label;
        }
    }

    /// <summary>
    /// The pages of a <see cref="TabControl"/>.
    /// </summary>
    public class TabPageCollection : IEnumerable<TabPage> {
        private readonly TabControl _owner;
        private readonly List<TabPage> _pages = new List<TabPage>();

        internal TabPageCollection(TabControl owner) {
            _owner = owner;
        }

        public int Count {
            get { return _pages.Count; }
        }

        public TabPage this[int index] {
            get { return _pages[index]; }
        }

        /// <summary>Adds a page; the first page added to an empty control gets selected.</summary>
        public void Add(TabPage page) {
            if (page != null && !_pages.Contains(page)) {
                _pages.Add(page);
                _owner.Attach(page);
            }
        }

        public void Remove(TabPage page) {
            int index = _pages.IndexOf(page);
            if (index >= 0) {
                RemoveAt(index);
            }
        }

        /// <summary>Removes a page; if it was selected, its neighbour gets selected.</summary>
        public void RemoveAt(int index) {
            TabPage page = _pages[index];
            _pages.RemoveAt(index);
            _owner.Detach(page);
            _owner.OnRemoved(page, index);
        }

        public void Clear() {
            TabPage selected = _owner.SelectedTab;
            foreach (TabPage page in _pages) {
                _owner.Detach(page);
            }
            _pages.Clear();
            if (selected != null) {
                _owner.OnRemoved(selected, 0);
            }
        }

        internal int IndexOf(TabPage page) {
            return (page == null) ? -1 : _pages.IndexOf(page);
        }

        public IEnumerator<TabPage> GetEnumerator() {
            return _pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
