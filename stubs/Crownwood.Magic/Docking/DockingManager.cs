// A small stand-in for the Crownwood.Magic docking/tab library, written for this program.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using Crownwood.Magic.Common;

namespace Crownwood.Magic.Docking {
    /// <summary>
    /// Docks contents in side panels at the left and right of a form, between the outer
    /// control (e.g. a tool strip) and the inner control that fills the middle.
    /// </summary>
    public class DockingManager {
        public delegate void ContentHandler(Content c, EventArgs e);

        private readonly ContainerControl _host;
        private readonly Dictionary<State, Zone> _zones = new Dictionary<State, Zone>();

        public DockingManager(ContainerControl host, VisualStyle style) {
            _host = host;
            Contents = new ContentCollection(this);
        }

        public event ContentHandler ContentShown;

        public event ContentHandler ContentHidden;

        /// <summary>The control filling the middle of the form; side panels go around it.</summary>
        public Control InnerControl { get; set; }

        /// <summary>The docked control that side panels are laid out inside of.</summary>
        public Control OuterControl { get; set; }

        /// <summary>Font of the caption bars; the form's font until set.</summary>
        public Font TabControlFont { get; set; }

        public ContentCollection Contents { get; }

        /// <summary>Docks the content at the end of the side panel of the state and shows it.</summary>
        public WindowContent AddContentWithState(Content c, State state) {
            Place(c, GetZone(state, c.DisplaySize.Width), int.MaxValue, true);
            return c.Window;
        }

        /// <summary>Docks the content in the zone at the index and shows it.</summary>
        public void AddContentToZone(Content c, Zone zone, int index) {
            Place(c, zone, index, true);
        }

        public void HideContent(Content c) {
            if (c.Visible) {
                c.Window.SetShown(false);
                ContentHidden?.Invoke(c, EventArgs.Empty);
            }
        }

        /// <summary>Shows the content where it was docked, or at the left if it never was.</summary>
        public void ShowContent(Content c) {
            if (c.Window == null) {
                AddContentWithState(c, State.DockLeft);
            }
            else if (!c.Visible) {
                c.Window.SetShown(true);
                ContentShown?.Invoke(c, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Saves, for each docked content in order, its title, side, visibility and the width of
        /// its side panel.
        /// </summary>
        public void SaveConfigToFile(string path) {
            XElement root = new XElement("DockingConfig");
            foreach (State side in new[] { State.DockLeft, State.DockRight }) {
                Zone zone;
                if (_zones.TryGetValue(side, out zone)) {
                    foreach (WindowContent window in zone.Windows) {
                        root.Add(new XElement("Content",
                            new XAttribute("Title", window.Content.Title),
                            new XAttribute("State", side),
                            new XAttribute("Visible", window.Shown),
                            new XAttribute("Width", zone.Width)));
                    }
                }
            }
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Docks the contents named in a file written by SaveConfigToFile. Contents it does not
        /// name stay undocked. A missing file does nothing; a malformed one throws.
        /// </summary>
        public void LoadConfigFromFile(string path) {
            if (!File.Exists(path)) {
                return;
            }
            foreach (XElement element in XDocument.Load(path).Root.Elements("Content")) {
                Content c = Contents.Find((string)element.Attribute("Title"));
                State side;
                if (c == null || !Enum.TryParse((string)element.Attribute("State"), out side)
                    || !Enum.IsDefined(typeof(State), side)) {
                    continue;
                }
                int width = (int?)element.Attribute("Width") ?? c.DisplaySize.Width;
                Zone zone = GetZone(side, width);
                zone.Width = width;
                Place(c, zone, int.MaxValue, (bool?)element.Attribute("Visible") ?? true);
            }
        }

        /// <summary>Takes every content's control out of its window and removes the side panels.</summary>
        internal void RemoveAll(IEnumerable<Content> contents) {
            foreach (Content c in contents) {
                if (c.Window != null) {
                    c.Window.Release();
                    c.Window = null;
                }
            }
            foreach (Zone zone in _zones.Values) {
                _host.Controls.Remove(zone.Splitter);
                _host.Controls.Remove(zone);
                zone.Splitter.Dispose();
                zone.Dispose();
            }
            _zones.Clear();
        }

        private void Place(Content c, Zone zone, int index, bool show) {
            bool wasVisible = c.Visible;
            if (c.Window == null) {
                c.Window = new WindowContent(this, c, TabControlFont ?? _host.Font);
            }
            else if (c.Window.ParentZone != null) {
                c.Window.ParentZone.Remove(c.Window);
            }
            zone.Insert(c.Window, index);
            c.Window.SetShown(show);
            if (show && !wasVisible) {
                ContentShown?.Invoke(c, EventArgs.Empty);
            }
            else if (!show && wasVisible) {
                ContentHidden?.Invoke(c, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns the side panel of the state, creating it with its splitter if needed. Dock
        /// layout handles the host's controls from the last index to the first, so the new
        /// panel goes right below the outer control's index, then its splitter below it, both
        /// above the inner control.
        /// </summary>
        private Zone GetZone(State side, int width) {
            Zone zone;
            if (_zones.TryGetValue(side, out zone)) {
                return zone;
            }
            zone = new Zone(side, (width > 0) ? width : 150);
            _zones.Add(side, zone);
            Control.ControlCollection controls = _host.Controls;
            controls.Add(zone);
            controls.Add(zone.Splitter);
            int index = -1;
            if (OuterControl != null && controls.Contains(OuterControl)) {
                index = controls.GetChildIndex(OuterControl);
            }
            else if (InnerControl != null && controls.Contains(InnerControl)) {
                index = controls.GetChildIndex(InnerControl) + 1;
            }
            if (index >= 0) {
                controls.SetChildIndex(zone, index);
                controls.SetChildIndex(zone.Splitter, index);
            }
            return zone;
        }
    }

    /// <summary>
    /// The contents of a <see cref="DockingManager"/>.
    /// </summary>
    public class ContentCollection {
        private readonly DockingManager _manager;
        private readonly List<Content> _contents = new List<Content>();

        internal ContentCollection(DockingManager manager) {
            _manager = manager;
        }

        /// <summary>Creates an undocked, hidden content for the control.</summary>
        public Content Add(Control control, string title) {
            Content c = new Content(control, title);
            _contents.Add(c);
            return c;
        }

        /// <summary>
        /// Removes all contents and their windows from the form. The controls are kept, not
        /// disposed, and can be added again.
        /// </summary>
        public void Clear() {
            _manager.RemoveAll(_contents);
            _contents.Clear();
        }

        internal Content Find(string title) {
            return _contents.Find(c => c.Title == title);
        }
    }
}
