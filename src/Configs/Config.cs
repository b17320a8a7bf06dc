/*
 * Keeps INI-style settings in a static table keyed by section and key, both upper-cased, and reads
 * and writes them as text files. LoadFile empties the table, reads the file line by line and files
 * each key=value line under the most recent [section] header. It then calls LoadItems to refresh
 * InputPath. GetSetting returns a stored value or stores and returns the caller's default, so
 * later lookups find it. SaveFile writes back only the GENERAL section's InputPath. All state is
 * static, so every caller shares one table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Configs 
{
    class Config
    {
        #region Structures
        public struct stIZAPISort
        {
            public int selRowID;
            public string selColName;
            public System.ComponentModel.ListSortDirection sortOrder;
            public int selDays;
        }
        #endregion
        #region Structures
        /// <summary>
        /// Composite hash key. As a struct it compares both fields by value, so two pairs with the
        /// same upper-cased section and key find the same entry.
        /// </summary>
        struct SectionPair
        {
            public string Section;
            public string Key;
        }
        #endregion
        #region Variables
        /// <summary>
        /// Maps SectionPair to its string value. LoadFile clears and refills it, and the setters
        /// add to it.
        /// </summary>
        static Hashtable keyPairs = new Hashtable();
        static string m_strCfgPathFile;
        static string m_strInputPath;
        static object oLoopLock = new object();
        /// <summary>
        /// Supplies the GENERAL and INPUTPATH names used when reading and saving.
        /// </summary>
        static private Constants m_const = new Constants();
        #endregion
        #region Properties
        public static string ConfigFilePath { get { return m_strCfgPathFile; } }
        /// <summary>
        /// Setting the property also stores the value in the table. LoadItems writes the field
        /// directly instead.
        /// </summary>
        public static string InputPath
        {
            set
            {
                m_strInputPath = value;
                AddSetting(m_const.GENERAL, m_const.INPUTPATH, m_strInputPath);
            }
            get { return m_strInputPath; }
        }
        public static bool ShowAbsolute { get; set; } = true;
        #endregion
        #region Constructor
        /// <summary>
        /// All state is static, so building an instance only resets the same path fields that
        /// LoadFile resets.
        /// </summary>
        public Config()
        {
            InitParams();
        }
        #endregion
        #region Functions
        /// <summary>
        /// Clears the file path and takes the input path from ConfigConsole, which LoadItems then
        /// uses as the default when the file has no InputPath.
        /// </summary>
        static void InitParams()
        {
            m_strCfgPathFile = "";
            m_strInputPath = ConfigConsole.LogFilesPath;
        }
        public static void LoadFile(string _FilePath)
        {
            InitParams();
            TextReader objStreamReader = null;
            string sLine = null;
            string currentSection = null;
            string[] keyPair = null;
            // The table is emptied and the new path stored before the existence check. A missing
            // file therefore leaves an empty table, and later saves still target that path.
            keyPairs.Clear();
            m_strCfgPathFile = _FilePath;
            if (File.Exists(m_strCfgPathFile))
            {
                try
                {
                    objStreamReader = new StreamReader(m_strCfgPathFile);
                    sLine = objStreamReader.ReadLine();
                    while (sLine != null)
                    {
                        // Upper-casing the whole line makes sections and keys case-insensitive.
                        // Values read from the file also come back upper-cased, unlike values set
                        // through AddSetting.
                        sLine = sLine.Trim().ToUpper();
                        if (sLine != "")
                        {
                            if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                            {
                                currentSection = sLine.Substring(1, sLine.Length - 2);
                            }
                            else
                            {
                                // Splitting into at most two parts keeps any later '=' in the
                                // value. For example, "KEY = A=B" gives key KEY and value " A=B",
                                // because only the key is trimmed. A line with no '=' stores a
                                // null value.
                                keyPair = sLine.Split(new char[] { '=' }, 2);
                                SectionPair sectionPair;
                                string value = null;
                                if (currentSection == null)
                                {
                                    // Keys before the first header go to section ROOT, and later
                                    // keys stay there until a header appears.
                                    currentSection = "ROOT";
                                }               
                                sectionPair.Section = currentSection;
                                sectionPair.Key = keyPair[0].Trim();
                                if (keyPair.Length > 1)
                                {
                                    value = keyPair[1];
                                }
                                // A duplicate key in the same section keeps its first value.
                                if (!keyPairs.ContainsKey(sectionPair))
                                    keyPairs.Add(sectionPair, value);
                            }
                        }
                        sLine = objStreamReader.ReadLine();
                    }
                }
                catch (Exception)
                { }
                finally
                {
                    if (!(objStreamReader == null))
                    {
                        objStreamReader.Close();
                    }
                }
            }
            // Runs even when the file is missing or reading failed part way. The table keeps
            // whatever was read, and InputPath ends up holding either the stored value or the
            // default.
            LoadItems();
        }
        /// <summary>
        /// A missing entry is added with the default, so a later lookup returns it. A key loaded
        /// without '=' returns null here.
        /// </summary>
        public static string GetSetting(string sectionName, string settingName, string Default)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            string sSetting = "";
            if (keyPairs.ContainsKey(sectionPair))
            {
                sSetting = (string)keyPairs[sectionPair];
            }
            else
            {
                sSetting = Default;
                AddSetting(sectionName, settingName, sSetting);
            }
            return sSetting;
        }
        public static int GetSetting(string sectionName, string settingName, int Default)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            int iValor = 0;
            if (keyPairs.ContainsKey(sectionPair))
            {
                // A stored value that does not parse yields Default.
                if (!int.TryParse((string)keyPairs[sectionPair], out iValor))
                    iValor = Default;
            }
            else
            {
                iValor = Default;
                // Default is stored as text, so 100 is kept as "100".
                AddSetting(sectionName, settingName, iValor.ToString());
            }
            return iValor;
        }
        /// <summary>
        /// Upper-cases both names to match keys loaded from the file, then overwrites or inserts.
        /// </summary>
        public static void AddSetting(string sectionName, string settingName, string settingValue)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            if (keyPairs.ContainsKey(sectionPair))
            {
                keyPairs[sectionPair] = settingValue;
            }
            else
            {
                keyPairs.Add(sectionPair, settingValue);
            }
        }
        public static void DeleteSetting(string sectionName, string settingName)
        {
            SectionPair sectionPair;
            sectionPair.Section = sectionName.ToUpper();
            sectionPair.Key = settingName.ToUpper();
            if (keyPairs.ContainsKey(sectionPair))
            {
                keyPairs.Remove(sectionPair);
            }
        }
        static void LoadItems()
        {
            m_strInputPath = GetSetting(m_const.GENERAL, m_const.INPUTPATH, m_strInputPath);
        }
        /// <summary>
        /// Replaces the whole file with just the GENERAL header and the InputPath line, so other
        /// settings in the table or the old file are not written. Write errors are swallowed.
        /// </summary>
        public static void SaveFile()
        {
            string theSettings = "";
            theSettings += "[" + m_const.GENERAL + "]\r\n";
            theSettings += m_const.INPUTPATH + "=" + m_strInputPath + "\r\n";
            try
            {
                StreamWriter sw = new StreamWriter(m_strCfgPathFile);
                sw.Write(theSettings);
                sw.Close();
            }
            catch (Exception)
            { }
        }
        #endregion
    }
}
