/*
 * Tests the static Config and ConfigConsole stores through temporary INI-style files: loading,
 * lookups and defaults, editing, saving, and how a ConfigConsole load feeds Config. Every read and
 * save acts on the file loaded last, so each test loads a file first.
 */
using System.IO;
using Configs;
using Xunit;

namespace IZConsoleHistory.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so this class and LogFilesTests
    /// never change the shared static settings at the same time.
    /// </summary>
    [Collection("Static settings")]
    public class ConfigTests
    {
        static string TempFile(string _content)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, _content);
            return path;
        }

        [Fact]
        public void LoadsReadsChangesAndSavesSettings()
        {
            string path = TempFile("[GENERAL]\r\nInputPath=jobs\r\nCount=7\r\n");
            Config.LoadFile(path);

            // Values come back upper-cased, and section and key names match whatever their case.
            Assert.Equal("JOBS", Config.InputPath);
            Assert.Equal("JOBS", Config.GetSetting("general", "inputpath", "x"));
            Assert.Equal(7, Config.GetSetting("GENERAL", "Count", 1));
            Assert.Equal("D", Config.GetSetting("GENERAL", "Missing", "D"));
            // The first default is remembered: asking again with "other" still gives "D", and
            // below 5 likewise wins over 9.
            Assert.Equal("D", Config.GetSetting("GENERAL", "Missing", "other"));
            Assert.Equal(5, Config.GetSetting("GENERAL", "MissingInt", 5));
            Assert.Equal(5, Config.GetSetting("GENERAL", "MissingInt", 9));

            Config.AddSetting("GENERAL", "Count", "8");
            Assert.Equal(8, Config.GetSetting("GENERAL", "Count", 1));
            Config.DeleteSetting("GENERAL", "Count");
            Assert.Equal(3, Config.GetSetting("GENERAL", "Count", 3));

            Config.InputPath = "NEW";
            Config.SaveFile();
            // The saved text holds only the changed InputPath; the deleted Count and the defaults
            // remembered above are not written.
            Assert.Equal("[GENERAL]\r\nInputPath=NEW\r\n", File.ReadAllText(path));
        }

        [Fact]
        public void ReadingRules()
        {
            Config.LoadFile(TempFile("Top=1\r\nnoequals\r\n[S]\r\nInt=abc\r\nK=a=b\r\nK=second\r\nAfter=1\r\n"));

            // Top comes before any section header, so it is read under ROOT.
            Assert.Equal("1", Config.GetSetting("ROOT", "Top", ""));
            // A line without '=' still registers its key, yet reads as null instead of the
            // default.
            Assert.Null(Config.GetSetting("ROOT", "NoEquals", "x"));
            // An integer that cannot be parsed falls back to the default.
            Assert.Equal(5, Config.GetSetting("S", "Int", 5));
            // Only the first '=' splits key from value, and the repeated K=second does not replace
            // the first entry.
            Assert.Equal("A=B", Config.GetSetting("S", "K", ""));
            Assert.Equal("1", Config.GetSetting("S", "After", "missed"));
        }

        [Fact]
        public void ConsoleLoadGivesDefaultsAndFallbacks()
        {
            Constants constants = new Constants();
            // A port of -1 and a blank language get fallback values, while keys missing from the
            // file take the Constants defaults.
            ConfigConsole.LoadFile(TempFile("[GENERAL]\r\nIZAPI_Port=-1\r\nLang= \r\n"));

            Assert.Equal(constants.strInputIP, ConfigConsole.Input_IP);
            Assert.Equal(constants.iInputPort, ConfigConsole.Input_Port);
            Assert.Equal(constants.strPresetPath, ConfigConsole.PresetPath);
            Assert.Equal(constants.strLogFilesPath, ConfigConsole.LogFilesPath);
            Assert.Equal(3434, ConfigConsole.IZAPI_Port);
            Assert.Equal("EN", ConfigConsole.Language);
            Assert.True(ConfigConsole.ConsoleActive);
            Assert.False(ConfigConsole.LogActive);
            Assert.Equal("", ConfigConsole.IzConsoleJobs);
        }

        [Fact]
        public void ConsoleJobsFolderIsCopiedIntoConfigAndSaved()
        {
            string configPath = TempFile("[GENERAL]\r\nInputPath=OLD\r\n");
            // Config is loaded first so that ConfigConsole's load has a Config file to write the
            // jobs folder into.
            Config.LoadFile(configPath);
            ConfigConsole.LoadFile(TempFile("[GENERAL]\r\nIZConsoleJobs=jobs2\r\n"));

            Assert.Equal("JOBS2", Config.InputPath);
            Assert.Equal("[GENERAL]\r\nInputPath=JOBS2\r\n", File.ReadAllText(configPath));
        }

        [Fact]
        public void ConsoleSaveWritesWhatLoadReadsBack()
        {
            // An empty file gives defaults; saving then fills it so the second load reads back
            // each changed value.
            string path = TempFile("");
            ConfigConsole.LoadFile(path);
            ConfigConsole.Input_Port = 1234;
            ConfigConsole.IZAPI_IPs = new string[] { "A", "B" };
            ConfigConsole.LogActive = true;
            ConfigConsole.Language = "DE";
            ConfigConsole.SaveFile();

            ConfigConsole.LoadFile(path);
            Assert.Equal(1234, ConfigConsole.Input_Port);
            Assert.Equal(new string[] { "A", "B" }, ConfigConsole.IZAPI_IPs);
            Assert.True(ConfigConsole.LogActive);
            Assert.Equal("DE", ConfigConsole.Language);
        }
    }
}
