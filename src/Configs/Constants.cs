/*
 * Groups setting names and default values as public instance fields, so each new Constants carries
 * its own copy. The upper-case fields hold section and key names. The str, i and b fields hold
 * defaults, and the folder defaults are built under the current user's roaming application-data
 * folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Configs 
{
    class Constants
    {
        #region Const
        /// <summary>
        /// Config upper-cases these names when storing or looking them up. Their mixed case only
        /// shows in text that SaveFile writes, such as "InputPath=".
        /// </summary>
        public String GENERAL = "GENERAL";
        public String PRESETPATH = "PresetPath";
        public String INPUTPATH = "InputPath";
        public String OUTPUTPATH = "OutputPath";
        public String SYNCPATH = "SyncPath";
        public String SYNCDELAY = "SyncDelay";
        public String LOGFILESPATH = "LogFilesPath";
        public String IZAPIIP = "IZAPI_IPs";
        public String IZAPIPORT = "IZAPI_Port";
        public String INPUTIP = "Input_IP";
        public String INPUTPORT = "Input_Port";
        public String MAXRANGEKEYS = "MaxRangeKey";
        public String MAXRANGEDUCTOR = "MaxRangeDuctor";
        public String LANGUAGE = "Lang";
        public String LOGACTIVE = "LogActive";
        public String CONSOLEACTIVE = "ConsoleActive";
        /// <summary>
        /// bLogActive, iSyncDelay and bIzLoopOnly have no initializer, so they start as false, 0
        /// and false.
        /// </summary>
        public bool bLogActive;
        public int iSyncDelay;
        public String IZLOOPONLY = "IZLoopOnlyConnection";
        public bool bIzLoopOnly;
        public string IZCONSOLEJOBS = "IZConsoleJobs";
        public string ENABLE = "Enable";
        #endregion
        #region DefaultValues
        /// <summary>
        /// Path.Combine joins the segments with the platform separator. The default folders share a
        /// common base and differ only in their last segments.
        /// </summary>
        public string strPresetPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "DI",
                        "InkZonePerfect8",
                        "press1",
                        "xml",
                        "preset");

        public string strInputPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "DI",
                        "InkZonePerfect8",
                        "press1",
                        "xml",
                        "keyout");

        public string strOutputPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "DI",
                        "InkZonePerfect8",
                        "press1",
                        "xml",
                        "keyin");

        public string strSyncPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "DI",
                        "InkZoneMove",
                        "commands");

        /// <summary>
        /// The log folder includes Application.ProductName, so this default depends on the running
        /// application's product name.
        /// </summary>
        public string strLogFilesPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                        "DI",
                        "InkzonePerfect8",
                        Application.ProductName,
                        "LogFiles");

        /// <summary>
        /// The network defaults point at the local machine.
        /// </summary>
        public String strIZAPIIP = "localhost";
        public int iIZAPIPort = 3434;
        public String strInputIP = "localhost";
        public int iInputPort = 5984;
        public bool bConsoleActive = true;
        public int iMaxRange = 100;
        public String strLang = "";
        public String strIZConsoleJobs = "";

        public bool bEnable = true;
        #endregion
        #region Constructor
        public Constants()
        {}// empty constructor
        #endregion
    }
}
