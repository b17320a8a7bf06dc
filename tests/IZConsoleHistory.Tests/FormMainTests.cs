/*
 * Drives the whole program end to end: it writes two settings files and job folders in a fresh
 * temporary folder, loads the settings, shows the main window, then polls its list while files and
 * settings change on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IZConsoleHistory.Classes;
using Xunit;

namespace IZConsoleHistory.Tests
{
    /// <summary>
    /// FileManagement's thread outlives the test, so this collection runs after all others.
    /// </summary>
    [CollectionDefinition("Main window", DisableParallelization = true)]
    public class MainWindowCollection
    {
    }

    [Collection("Main window")]
    public class FormMainTests
    {
        static void WaitForJobs(ListBox _list, params string[] _names)
        {
            // Sorting the shown names makes the check ignore list order, so callers pass the
            // expected names already sorted.
            Func<string[]> shown = () => _list.Items.Cast<JobData>().Select(item => item.Display).OrderBy(item => item).ToArray();
            // After 15 seconds the loop gives up and the assert reports the difference.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (DateTime.Now < end && !shown().SequenceEqual(_names))
            {
                // Pumping messages lets the Invoke calls from FileManagement's thread, which wait
                // for this thread, run and change the list.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Equal(_names, shown());
        }

        [Fact]
        public void ListsJobsAndFollowsTheFolderAndTheConsoleSettings()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // Config upper-cases every value, so the job folders are upper-case names relative to
            // the working folder.
            Directory.SetCurrentDirectory(folder);
            Directory.CreateDirectory("JOBS");
            Directory.CreateDirectory("OTHER");
            File.WriteAllText("JOBS/20261201_101500_x_A.xml", "");
            File.WriteAllText("JOBS/20261202_101500_x_B.xml", "");
            File.WriteAllText("OTHER/20261203_101500_x_D.xml", "");
            // The console's jobs folder wins over this program's own setting.
            File.WriteAllText("IZConsoleHistory.cfg", "[GENERAL]\r\nInputPath=OTHER\r\n");
            File.WriteAllText("IZConsole.cfg", "[GENERAL]\r\nLogFilesPath=LOGS\r\nIZConsoleJobs=JOBS\r\n");

            // Settings are loaded before the form is built, since its Load handler reads
            // Config.InputPath.
            Program.LoadSettings(folder);
            FormMain form = new FormMain();
            form.Show();
            ListBox list = form.Controls.OfType<ListBox>().Single();
            WaitForJobs(list, "20261201_101500_x_A.xml", "20261202_101500_x_B.xml");

            File.WriteAllText("JOBS/20261203_101500_x_C.xml", "");
            WaitForJobs(list, "20261201_101500_x_A.xml", "20261202_101500_x_B.xml", "20261203_101500_x_C.xml");

            // A currentkeys file is expected to stay out of the list, so only the deletion of A
            // shows.
            File.WriteAllText("JOBS/20261204_101500_x_currentkeys.xml", "");
            File.Delete("JOBS/20261201_101500_x_A.xml");
            WaitForJobs(list, "20261202_101500_x_B.xml", "20261203_101500_x_C.xml");

            // Changing the console's jobs folder is expected to replace the list and save OTHER as
            // this program's InputPath.
            File.WriteAllText("IZConsole.cfg", "[GENERAL]\r\nLogFilesPath=LOGS\r\nIZConsoleJobs=OTHER\r\n");
            WaitForJobs(list, "20261203_101500_x_D.xml");
            Assert.Contains("InputPath=OTHER", File.ReadAllText("IZConsoleHistory.cfg"));

            // A folder that does not exist is expected to leave the list empty.
            File.WriteAllText("IZConsole.cfg", "[GENERAL]\r\nLogFilesPath=LOGS\r\nIZConsoleJobs=MISSING\r\n");
            WaitForJobs(list);
        }
    }
}
