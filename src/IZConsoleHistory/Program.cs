using System;
using System.IO;
using System.Windows.Forms;
using Configs;

namespace IZConsoleHistory
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            LoadSettings(Application.StartupPath);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMain());
        }

        /// <summary>
        /// Config is loaded first: ConfigConsole.LoadFile copies IZConsoleJobs into Config.InputPath
        /// and saves Config's file, which needs Config's path.
        /// </summary>
        /// <param name="_folder">folder of the two settings files</param>
        internal static void LoadSettings(string _folder)
        {
            Config.LoadFile(Path.Combine(_folder, "IZConsoleHistory.cfg"));
            ConfigConsole.LoadFile(Path.Combine(_folder, "IZConsole.cfg"));
            new LogFiles(ConfigConsole.LogFilesPath);
        }
    }
}
