/*
 * Tests LogFiles, which writes HTML entries to a dated file only while ConfigConsole.LogActive is
 * on, archives the day's file, and removes files by the date at the start of their names.
 */
using System;
using System.IO;
using System.Linq;
using Configs;
using Xunit;

namespace IZConsoleHistory.Tests
{
    [Collection("Static settings")]
    public class LogFilesTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own empty
        /// folder.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        string Dated(int _daysBack, string _rest)
        {
            // The name starts with the date _daysBack days ago in yyyyMMdd form.
            string path = Path.Combine(folder, DateTime.Now.AddDays(-_daysBack).ToString("yyyyMMdd") + _rest);
            File.WriteAllText(path, "");
            return path;
        }

        string Today { get { return Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + "_log.html"); } }

        [Fact]
        public void WritesColouredEntriesOnlyWhenActive()
        {
            new LogFiles(folder);
            ConfigConsole.LogActive = false;
            LogFiles.SaveLogFile("off", (int)enumLogColor.Blue);
            Assert.False(File.Exists(Today));

            ConfigConsole.LogActive = true;
            // The byte overload writes the first count bytes as dash-separated hex after "# ".
            LogFiles.SaveLogFile(new byte[] { 0x0A, 0xFF }, 2, (int)enumLogColor.Blue);
            LogFiles.SaveLogFile("failed", (int)enumLogColor.Error);
            // An unknown colour number is written in green.
            LogFiles.SaveLogFile("other", 99);
            string log = File.ReadAllText(Today);

            Assert.Contains("<span style='color:blue'>", log);
            Assert.Contains("# 0A-FF</span></BR>", log);
            Assert.Contains("<span style='color:red'>", log);
            Assert.Contains(" failed</span></BR>", log);
            Assert.Contains("<span style='color:green'>", log);
            Assert.DoesNotContain("off", log);
        }

        [Fact]
        public void NewLogFileArchivesTodayAndPrunesOldFiles()
        {
            new LogFiles(folder);
            File.WriteAllText(Today, "x");
            string tenDays = Dated(10, "_log.html");
            string elevenDays = Dated(11, "_120000_log.html");
            string notDated = Path.Combine(folder, "notes_log.html");
            File.WriteAllText(notDated, "");

            LogFiles.CreateNewLogFile();

            Assert.False(File.Exists(Today));
            // Today's file is renamed with a six-character part inserted before _log.html.
            Assert.Single(Directory.GetFiles(folder, DateTime.Now.ToString("yyyyMMdd") + "_??????_log.html"));
            Assert.True(File.Exists(tenDays));
            // A file dated ten days back stays and one dated eleven days back goes; a name without
            // a leading date is left alone.
            Assert.False(File.Exists(elevenDays));
            Assert.True(File.Exists(notDated));
        }

        [Fact]
        public void DeleteAllLogsKeepsTheLastDays()
        {
            new LogFiles(folder);
            string threeDays = Dated(3, "_log.txt");
            string fourDays = Dated(4, "_log.html");

            // With 3, the file dated three days back stays and the one dated four days back is
            // removed.
            LogFiles.DeleteAllLogs(3);

            Assert.True(File.Exists(threeDays));
            Assert.False(File.Exists(fourDays));
        }
    }
}
