using System;
using System.Windows.Forms;

using ixmeren.controls.common;

namespace red_horn
{
    /// <summary>
    /// アプリケーションの開始点
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // A command that fails reaches the user as an error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (sender, e) => Dialogs.Error(e.Exception.Message);

            // The paths given on the command line open once the window shows.
            Form1 form = new Form1();
            form.Shown += (sender, e) => form.OpenStartPaths(Environment.GetCommandLineArgs());
            Application.Run(form);
        }
    }
}
