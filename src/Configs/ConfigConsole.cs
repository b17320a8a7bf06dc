using System;
using System.ComponentModel;
using System.Resources;
using System.IO;
using System.Collections;
using System.Collections.Generic;

namespace Configs
{
    /// <summary>
    /// load and keep global parameters
    /// </summary>
    internal class ConfigConsole
    {
        /// <summary>
        /// store the section and key of the keypaircollection
        /// </summary>
        private struct SectionPair
        {
            /// <summary>
            /// global section
            /// </summary>
            public String Section;
            /// <summary>
            /// key name
            /// </summary>
            public String Key;
        }

        /// <summary>
        /// stored keypair collection
        /// </summary>
        private static Hashtable keyPairs = new Hashtable();
        /// <summary>
        /// IZ API IP addresses
        /// </summary>
        private static String m_strIZAPI_IPs;

        /// <summary>
        /// IZ API IP port
        /// </summary>
        private static Int32 m_iIZAPI_Port;
        /// <summary>
        /// cfg file path and name
        /// </summary>
        private static string m_strCfgPathFile;
        /// <summary>
        /// path for preset files
        /// </summary>
        private static string m_strPresetPath;
        /// <summary>
        /// input files path
        /// </summary>
        private static string m_strInputPath;
        /// <summary>
        /// output files path
        /// </summary>
        private static string m_strOutputPath;
        /// <summary>
        /// Sync files path
        /// </summary>
        private static string m_strSyncPath;
        /// <summary>
        /// Log Files path
        /// </summary>
        private static string m_strLogFilesPath;


        /// <summary>
        /// input IP address
        /// </summary>
        private static string m_strInput_IP;
        /// <summary>
        /// input IP port
        /// </summary>
        private static Int32 m_iInput_Port;
        /// <summary>
        /// task file max range of ink keys
        /// </summary>
        private static Double m_dMaxRangeKeys;
        /// <summary>
        /// task file max range of ductor
        /// </summary>
        private static Double m_dMaxRangeDuctor;
        /// <summary>
        /// Logfile active
        /// </summary>
        private static Boolean m_bLogActive;
        /// <summary>
        /// Console active
        /// </summary>
        private static Boolean m_bConsoleActive;
        /// <summary>
        /// Delay After Sync 
        /// </summary>
        private static Int32 m_iSyncDelay;
        /// <summary>
        /// language
        /// </summary>
        private static String m_strLang;
        /// <summary>
        ///  IZConsoleJobs is running in loop for a given time ,zero return the control software
        /// </summary>
        private static Boolean m_bIZLoopOnly;

        /// <summary>
        /// lock for the loop and display flags
        /// </summary>
        private static object oLoopLock = new object();

        /// <summary>
        /// IZConsole Jobs per day
        /// </summary>
        private static String m_strIZConsoleJobs;
        private static Constants m_const = new Constants();
        /// <summary>
        /// IZAPI sorting;
        /// </summary>
        public struct stIZAPISort{
            public Int32 selRowID;
            public String selColName;
            public System.ComponentModel.ListSortDirection sortOrder;
            public Int32 selDays;

        }
        public static stIZAPISort SortIZAPI;
                /// <summary>
                /// constructor
                /// </summary>
        public ConfigConsole()
        {
            // Creating an instance resets every static setting to its default through InitParams,
            // but keyPairs is left untouched.
            InitParams();
        }
        /// <summary>
        /// initialize the parameters
        /// </summary>
        private static void InitParams()
        {
            // The path is cleared here, so LoadFile has to run before SaveFile can write anywhere.
            m_strCfgPathFile = "";
            m_strPresetPath = m_const.strPresetPath;
            m_strInputPath = m_const.strInputPath;
            m_strOutputPath = m_const.strOutputPath;
            m_strSyncPath = m_const.strSyncPath;
            m_strLogFilesPath = m_const.strLogFilesPath;
            // IZ Keys IP addresses
            m_strIZAPI_IPs = m_const.strIZAPIIP;
            m_iIZAPI_Port = m_const.iIZAPIPort;
            m_strInput_IP = m_const.strInputIP;
            m_iInput_Port = m_const.iInputPort;
            // These two ranges are only set here and through their properties; LoadItems and
            // SaveFile never read or write them.
            m_dMaxRangeKeys = m_const.iMaxRange;
            m_dMaxRangeDuctor = m_const.iMaxRange;
            m_bConsoleActive = true ;
            m_iSyncDelay = 0;
            m_bLogActive = false;
            m_strLang = "";
        }
        /// <summary>
        /// load the full cfg file
        /// </summary>
        /// <param name="_FilePath">source path</param>
        public static void LoadFile(string _FilePath)
        {            
            // Reset to defaults first so that values from an earlier load don't survive when the
            // new file lacks a key.
            InitParams();
            System.IO.TextReader reader = null;
            string tmp = null;
            string section = null;
            string[] strTmpArray = null;
            keyPairs.Clear();
            // The path is kept even when the file does not exist, so a later SaveFile creates it
            // there.
            m_strCfgPathFile = _FilePath;
            if (File.Exists(m_strCfgPathFile))
            {
                try
                {
                    reader = new System.IO.StreamReader(m_strCfgPathFile);
                    tmp = reader.ReadLine();
                    while (tmp != null)
                    {
                        // The whole line is upper-cased, so section names, keys and values are all
                        // stored in upper case.
                        tmp = tmp.Trim().ToUpper();
                        if (tmp != "")
                        {
                            if (tmp.StartsWith("[") && tmp.EndsWith("]"))
                            {
                                // Keeps the text between the brackets, e.g. "[NET]" gives section
                                // "NET".
                                section = tmp.Substring(1, tmp.Length - 2);
                            }
                            else
                            {
                                // Splits at the first '=' only, so the value may contain '='. For
                                // example, "A=B=C" gives key "A" and value "B=C".
                                strTmpArray = tmp.Split(new Char[] { '=' }, 2);
                                SectionPair sectionPair;
                                String value = null;

                                // Lines that come before any section header are filed under ROOT.
                                if (section == null)
                                {
                                    section = "ROOT";
                                }
                                sectionPair.Section = section;
                                sectionPair.Key = strTmpArray[0].Trim();
                                // A line with no '=' is stored with a null value.
                                if (strTmpArray.Length > 1)
                                {
                                    value = strTmpArray[1];
                                }
                                // A repeated section and key pair keeps its first value, and the
                                // read goes on.
                                if (!keyPairs.ContainsKey(sectionPair))
                                    keyPairs.Add(sectionPair, value);
                            }
                        }
                        tmp = reader.ReadLine();
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }

            // Runs even when the file is missing or the read stopped early; every key not found
            // takes its default.
            LoadItems();
        }
        /// <summary>
        /// get the value of a sectionname/valueName string value
        /// </summary>
        /// <param name="sectionName">section name</param>
        /// <param name="settingName">value name</param>
        /// <param name="Default">default value if not exist in config file</param>
        /// <returns>stored value or default value</returns>
        public static String GetSetting(String sectionName, String settingName, String Default)
        {
            SectionPair sectionPair;

            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            String toReturn = "";

            // Lookup is case-insensitive only because both sides are upper-cased.
            if (keyPairs.ContainsKey(sectionPair))
            {
                // This can be null for a line that had no '='.
                toReturn = (String)keyPairs[sectionPair];
            }
            else
            {
                toReturn = Default;
                // The default is stored, so afterwards the table holds every key that LoadItems
                // asked for.
                AddSetting(sectionName, settingName, toReturn);
            }
            return toReturn;
        }
        /// <summary>
        /// get the value of a sectionname/valueName integer value
        /// </summary>
        /// <param name="sectionName">section name</param>
        /// <param name="settingName">value name</param>
        /// <param name="Default">default value if not exist in config file</param>
        /// <returns>stored value or default value</returns>
        public static Int32 GetSetting(String sectionName, String settingName, Int32 Default)
        {

            SectionPair sectionPair;

            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            Int32 toReturn = 0;

            if (keyPairs.ContainsKey(sectionPair))
            {
                // Text that does not parse, including null or empty, yields Default.
                if (!Int32.TryParse((String)keyPairs[sectionPair], out toReturn))
                    toReturn = Default;
            }
            else
            {
                toReturn = Default;
                AddSetting(sectionName, settingName, toReturn.ToString());
            }
            return toReturn;
        }
        /// <summary>
        /// create a new setting
        /// </summary>
        /// <param name="sectionName">section name</param>
        /// <param name="settingName">value name</param>
        /// <param name="settingValue">value</param>
        public static void AddSetting(String sectionName, String settingName, String settingValue)
        {

            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            // An existing key is overwritten, so AddSetting also serves as an update.
            if (keyPairs.ContainsKey(sectionPair))
            {
                keyPairs[sectionPair] = settingValue;
                return;
            }
            keyPairs.Add(sectionPair, settingValue);
        }
        /// <summary>
        /// delete an existing setting
        /// </summary>
        /// <param name="sectionName">nsection</param>
        /// <param name="settingName">value name</param>
        public static void DeleteSetting(String sectionName, String settingName)
        {

            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            // Deleting a key that is not there does nothing.
            if (keyPairs.ContainsKey(sectionPair))
            {
                keyPairs.Remove(sectionPair);
            }
        }
        /// <summary>
        /// load the values to the variables
        /// </summary>
        private static void LoadItems()
        {
            //Input IP
            m_strInput_IP = GetSetting(m_const.GENERAL, m_const.INPUTIP, m_const.strInputIP);
            // No range check is made here, so a port of 0 in the file is kept.
            m_iInput_Port = GetSetting(m_const.GENERAL, m_const.INPUTPORT, m_const.iInputPort);
            //Preset  Path
            m_strPresetPath = GetSetting(m_const.GENERAL, m_const.PRESETPATH, m_const.strPresetPath);
            //Input  Path
            m_strInputPath = GetSetting(m_const.GENERAL, m_const.INPUTPATH, m_const.strInputPath);
            //Output  Path
            m_strOutputPath =GetSetting(m_const.GENERAL, m_const.OUTPUTPATH, m_const.strOutputPath);
            //Sync  Path
            m_strSyncPath = GetSetting(m_const.GENERAL, m_const.SYNCPATH, m_const.strSyncPath);
            //LogFiles  Path
            m_strLogFilesPath = GetSetting(m_const.GENERAL, m_const.LOGFILESPATH, m_const.strLogFilesPath);
            //IZ API IP addresses and port
            m_strIZAPI_IPs = GetSetting(m_const.GENERAL, m_const.IZAPIIP, m_const.strIZAPIIP);
            m_iIZAPI_Port = GetSetting(m_const.GENERAL, m_const.IZAPIPORT, m_const.iIZAPIPort);
            // A port of zero or below falls back to the constant default.
            if (m_iIZAPI_Port <= 0) 
                m_iIZAPI_Port =   m_const.iIZAPIPort;
            //Language
            m_strLang = GetSetting(m_const.GENERAL, m_const.LANGUAGE, m_const.strLang);
            // A blank or missing language becomes "EN".
            if (String.IsNullOrWhiteSpace(m_strLang))
                m_strLang = "EN";
            // Assigned through the setter, so the table holds the value actually in use.
            Language = m_strLang;

            //Delay
            m_iSyncDelay = GetSetting(m_const.GENERAL, m_const.SYNCDELAY, m_const.iSyncDelay);
            

            //Console Active
            m_bConsoleActive = String.Compare(GetSetting(m_const.GENERAL, m_const.CONSOLEACTIVE, "1"), "1") == 0;
            //IZLOOPONLY Active
            m_bIZLoopOnly =  String.Compare(GetSetting(m_const.GENERAL, m_const.IZLOOPONLY, "0"), "1") == 0;
            //IZConsoleJobs Path
            m_strIZConsoleJobs = GetSetting(m_const.GENERAL, m_const.IZCONSOLEJOBS, m_const.strIZConsoleJobs);
            // A non-empty jobs value is copied into Config.InputPath, and Config is saved on every
            // load.
            if (!String.IsNullOrWhiteSpace(m_strIZConsoleJobs))
            {
                Config.InputPath = m_strIZConsoleJobs;
                Config.SaveFile();
            }

            //logs
            m_bLogActive = String.Compare(GetSetting(m_const.GENERAL, m_const.LOGACTIVE, "0"), "1") == 0;
        }
        /// <summary>
        /// save the file from memory to the hdd file
        /// </summary>
        public static void SaveFile()
        {
            // The file is rebuilt from the fields, not from keyPairs. Only the GENERAL keys below
            // are written; other sections and unknown keys in the file are dropped on save.
            String ret = "";
            //General Parameters Configuration
            ret += "[" + m_const.GENERAL + "]\r\n";
            ret += m_const.INPUTIP + "=" + m_strInput_IP + "\r\n";
            ret += m_const.INPUTPORT + "=" + m_iInput_Port + "\r\n";
            ret += m_const.PRESETPATH + "=" + m_strPresetPath + "\r\n";
            ret += m_const.INPUTPATH + "=" + m_strInputPath + "\r\n";
            ret += m_const.OUTPUTPATH + "=" + m_strOutputPath + "\r\n";
            ret += m_const.SYNCPATH + "=" + m_strSyncPath + "\r\n";
            ret += m_const.LOGFILESPATH + "=" + m_strLogFilesPath + "\r\n";
            ret += m_const.IZAPIIP + "=" + m_strIZAPI_IPs + "\r\n";
            ret += m_const.IZAPIPORT + "=" + m_iIZAPI_Port + "\r\n";
            ret += m_const.SYNCDELAY + "=" + m_iSyncDelay + "\r\n";
            ret += m_const.CONSOLEACTIVE + "=" + ( m_bConsoleActive ? "1" : "0") + "\r\n";
            ret += m_const.IZLOOPONLY + "=" + ( m_bIZLoopOnly ? "1" : "0") + "\r\n";
            ret += m_const.IZCONSOLEJOBS + "=" + m_strIZConsoleJobs + "\r\n";
            ret += m_const.LANGUAGE + "=" + m_strLang + "\r\n";
            ret += m_const.LOGACTIVE + "=" + (m_bLogActive ? "1" : "0") + "\r\n";


            //save to file
            try
            {
                // The whole file is overwritten. Any failure, including an empty path before
                // LoadFile, is swallowed and nothing is written.
                StreamWriter sWriter = new StreamWriter(m_strCfgPathFile);
                sWriter.Write(ret);
                sWriter.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Config file path
        /// </summary>
        public static string ConfigFilePath
        {
            get { return m_strCfgPathFile; }
        }

        /// <summary>
        /// Log Files Path
        /// </summary>
        public static string LogFilesPath
        {
            get { return m_strLogFilesPath; }
            set {
                m_strLogFilesPath = value;
                AddSetting(m_const.GENERAL, m_const.LOGFILESPATH, m_strLogFilesPath);
            }
        }
        /// <summary>
        /// Current current printing job folder path
        /// </summary>
        public static string CurrentJobPath
        {
            get { 
                // A fixed folder under the user's roaming application data; it is never read from
                // or saved to the config file.
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "DI","InkZonePerfect8", "Currentjob");
            }
        }

        /// <summary>
        /// Preset Files path
        /// </summary>
        public static string PresetPath
        {
            get { return m_strPresetPath; }
            set { 
                m_strPresetPath = value;
                AddSetting(m_const.GENERAL, m_const.PRESETPATH, m_strPresetPath);
            }
        }

        /// <summary>
        /// input path
        /// </summary>
        public static string InputPath
        {
            get { return m_strInputPath; }
            set { 
                m_strInputPath = value;
                AddSetting(m_const.GENERAL, m_const.INPUTPATH, m_strInputPath);
            }
        }

        /// <summary>
        /// output path
        /// </summary>
        public static string OutputPath
        {
            get { return m_strOutputPath; }
            set
            {
                m_strOutputPath = value;
                AddSetting(m_const.GENERAL, m_const.OUTPUTPATH, m_strOutputPath);
            }
        }

        /// <summary>
        /// sync path
        /// </summary>
        public static string SyncPath
        {
            get { return m_strSyncPath; }
            set
            {
                m_strSyncPath = value;
                AddSetting(m_const.GENERAL, m_const.SYNCPATH, m_strSyncPath);
            }
        }

        /// <summary>
        /// IZ API IP addresses
        /// </summary>
        public static string[] IZAPI_IPs
        {
            get { 
                // Stored as one '#'-separated string, e.g. "A#B" gives {"A","B"}. An empty string
                // gives one empty entry.
                return m_strIZAPI_IPs.Split(new char[]{'#'});
            }
            set { 
                // A null array throws ArgumentNullException here.
                m_strIZAPI_IPs = String.Join("#" , value);
                AddSetting(m_const.GENERAL, m_const.IZAPIIP, m_strIZAPI_IPs);
            }
        }
        /// <summary>
        /// IZ API IP port
        /// </summary>
        public static Int32 IZAPI_Port
        {
            get
            {
                return m_iIZAPI_Port;
            }
            set
            {
                m_iIZAPI_Port = value;
                AddSetting(m_const.GENERAL, m_const.IZAPIPORT, m_iIZAPI_Port.ToString());
            }
        }  
        /// <summary>
        /// IP address to listen
        /// </summary>
        public static string Input_IP
        {
            get {
                return m_strInput_IP;
            }
            set
            {
                m_strInput_IP = value;
                AddSetting(m_const.GENERAL, m_const.INPUTIP, m_strInput_IP);
            }
        } 
        /// <summary>
        /// IP port to listen
        /// </summary>
        public static Int32 Input_Port
        {
            get
            {
                return m_iInput_Port;
            }
            set
            {
                m_iInput_Port = value;
                AddSetting(m_const.GENERAL, m_const.INPUTPORT, m_iInput_Port.ToString());
            }
        }
        /// <summary>
        /// task file max range of ink keys
        /// </summary>
        public static Double MaxRangeKeys
        {
            get {
                // A value of zero or below is replaced by 100, on read as well as on write.
                if (m_dMaxRangeKeys <= 0)
                    m_dMaxRangeKeys = m_const.iMaxRange;
                return m_dMaxRangeKeys; 
            }
            set { m_dMaxRangeKeys = ( value>0 ?  value : m_const.iMaxRange); }
        }

        /// <summary>
        /// task file max range of ductor % value
        /// </summary>
        public static Double MaxRangeDuctor
        {
            // Accepts any value, including zero or negative.
            get{return m_dMaxRangeDuctor;}
            set { m_dMaxRangeDuctor = value; }
        }

        /// <summary>
        /// Shows Absolute distance or relative Distance in the IZ-API Panel
        /// </summary>
        public static Boolean ShowAbsolute{ get; set; } = true;
        /// <summary>
        /// Log Active (write log file) global printing
        /// </summary>
        public static Boolean LogActive
        {
            get { return m_bLogActive; }
            set
            {
                m_bLogActive = value;
                AddSetting(m_const.GENERAL, m_const.LOGACTIVE, m_bLogActive ? "1" : "0");
            }
        }

        /// <summary>
        /// Console Active shows the console, if it is not set, than user must get the data from API
        /// </summary>
        public static Boolean ConsoleActive
        {
            get { return m_bConsoleActive; }
            set
            {
                m_bConsoleActive = value;
                AddSetting(m_const.GENERAL, m_const.CONSOLEACTIVE, m_bConsoleActive ? "1" : "0");
            }
        }

        /// <summary>
        /// Delay After Sync in Milisecond
        /// </summary>
        public static Int32 SyncDelay
        {
            get { return m_iSyncDelay; }
            set
            {
                m_iSyncDelay = value;
                AddSetting(m_const.GENERAL, m_const.SYNCDELAY, m_iSyncDelay.ToString() );
            }
        }
        /// <summary>
        /// IZLoopOnly return back the control to the API after file import but still the loop remains active
        /// </summary>
        public static Boolean IZLoopOnly
        {
            get
            {
                Boolean b = false;
                // Shares oLoopLock with EnableDisplayJobs.
                lock (oLoopLock)
                {
                    b = m_bIZLoopOnly;
                }
                return b;
            }
            set
            {
                lock (oLoopLock)
                {
                    m_bIZLoopOnly = value;
                    // The table is updated inside the lock, so the flag and its stored text change
                    // together.
                    AddSetting(m_const.GENERAL, m_const.IZLOOPONLY, m_bIZLoopOnly ? "1": "0");
                }
            }
        }


        /// <summary>
        /// IZConsoleJob manages all the jobs were done by the IZ Console
        /// </summary>
        public static string IzConsoleJobs
        {
            get { return m_strIZConsoleJobs; }
            set
            {
                m_strIZConsoleJobs = value;
                AddSetting(m_const.GENERAL, m_const.IZCONSOLEJOBS, m_strIZConsoleJobs);
            }
        }

        /// <summary>
        /// this flag means don't call  GetJobs to avoid blink of the IZAPI panel list
        /// </summary>
        private static Boolean m_bEnableDisplayJobs = true;
        /// <summary>
        /// Held only in memory and never saved.
        /// </summary>
        public static Boolean EnableDisplayJobs
        {
            get
            {
                Boolean b = false;
                lock (oLoopLock)
                {
                    b = m_bEnableDisplayJobs;
                }
                return b;
            }
            set
            {
                lock (oLoopLock)
                {
                    m_bEnableDisplayJobs = value;
                }
            }
        }

        /// <summary>
        /// language
        /// </summary>
        public static string Language
        {
            get { return m_strLang; }
            set
            {
                // No blank check here; the "EN" fallback is applied only while loading.
                m_strLang = value;
                AddSetting(m_const.GENERAL, m_const.LANGUAGE, m_strLang);
            }
        }
        /// <summary>
        /// part search in text
        /// </summary>
        /// <param name="_File">text</param>
        /// <param name="_key">search part</param>
        /// <returns>value which goes after key</returns>
        private static String GetStringFromFile(String _File, String _key)
        {
            if (_File == "")
            {
                return "";
            }
            String val = "";
            // Returns the text between the first '=' after _key and the next "$;". For example,
            // "A=1$;KEY=abc$;" with key "KEY" gives "abc".
            int pos = _File.IndexOf(_key) + _key.Length;
            pos = _File.IndexOf("=", pos) + 1;
            int second = _File.IndexOf("$;", pos);
            if (pos > 0)
            {
                val = _File.Substring(pos, second - pos);
            }
            return val;
        }
    }
}
