/*
 * Starts the application: it sets rendering defaults, then runs the main form's message loop on an
 * STA thread.
 */
using System;
using System.Windows.Forms;

namespace Norrevik.MigrationTool.UI
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This call must come before any window is created, or it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
