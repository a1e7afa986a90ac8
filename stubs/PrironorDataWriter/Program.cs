// A plain stand-in for PrironorDataWriter.exe, the separate program that writes the animation
// data to the display and that RenveBex starts from Tool > Data writer. The real writer is not
// available here, so this one only shows a window saying that it was started.
using System;
using System.Windows.Forms;

namespace PrironorDataWriter {
    static class Program {
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            MessageBox.Show("PrironorDataWriter (stand-in) was started.", "PrironorDataWriter");
        }
    }
}
