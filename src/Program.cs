/*
 * Starts the Windows Forms application with visual styles and GDI text rendering, running MainForm
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace RenveBex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Forms.MainForm());
        }
    }
}
