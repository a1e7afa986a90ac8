// A small stand-in for the Crownwood.Magic docking/tab library, written for this program.
using System.Windows.Forms;

namespace Crownwood.Magic.Controls {
    /// <summary>
    /// One page of a <see cref="TabControl"/>: a title shown on the header and the control
    /// shown while the page is selected.
    /// </summary>
    public class TabPage {
        private string _title;

        public TabPage(string title, Control control) {
            _title = title;
            Control = control;
        }

        /// <summary>The control shown while the page is selected.</summary>
        public Control Control { get; }

        /// <summary>The text of the page header.</summary>
        public string Title {
            get { return _title; }
            set {
                _title = value;
                if (Header != null) {
                    Header.Text = value;
                }
            }
        }

        /// <summary>The header label, while the page belongs to a tab control.</summary>
        internal Label Header { get; set; }
    }
}
