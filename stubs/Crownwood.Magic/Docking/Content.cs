// A small stand-in for the Crownwood.Magic docking/tab library, written for this program.
using System.Drawing;
using System.Windows.Forms;

namespace Crownwood.Magic.Docking {
    /// <summary>
    /// A control managed by the <see cref="DockingManager"/>, shown in a docked window with a
    /// caption bar.
    /// </summary>
    public class Content {
        private string _fullTitle;
        private bool _captionBar = true;
        private bool _closeButton = true;

        internal Content(Control control, string title) {
            Control = control;
            Title = title;
            _fullTitle = title;
        }

        /// <summary>The caption text; the title given to Add until set.</summary>
        public string FullTitle {
            get { return _fullTitle; }
            set { _fullTitle = value; Window?.UpdateCaption(); }
        }

        public bool CaptionBar {
            get { return _captionBar; }
            set { _captionBar = value; Window?.UpdateCaption(); }
        }

        /// <summary>Stored only: the stand-in has no auto-hide.</summary>
        public bool HideButton { get; set; }

        /// <summary>Whether the caption bar has a button that hides the content.</summary>
        public bool CloseButton {
            get { return _closeButton; }
            set { _closeButton = value; Window?.UpdateCaption(); }
        }

        /// <summary>Stored only: the stand-in has no auto-hide.</summary>
        public Size AutoHideSize { get; set; }

        /// <summary>Its width is the width of a side panel created for this content.</summary>
        public Size DisplaySize { get; set; }

        /// <summary>Stored only: the stand-in has no floating windows.</summary>
        public Size FloatingSize { get; set; }

        /// <summary>Whether the content is shown in its docked window.</summary>
        public bool Visible {
            get { return Window != null && Window.Shown; }
        }

        internal Control Control { get; }

        /// <summary>The title given to Add; names the content in the layout file.</summary>
        internal string Title { get; }

        /// <summary>The docked window, once the content has been docked.</summary>
        internal WindowContent Window { get; set; }
    }
}
