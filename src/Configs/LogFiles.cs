using System;
using System.IO;

namespace Configs
{
    /// <summary>
    /// write on Log Files
    /// </summary>
    internal class LogFiles
    {        
        /// <summary>
        /// Log Path for Files
        /// </summary>
        private static String m_strLogPath;

        /// <summary>
        /// constructor for log file
        /// </summary>
        /// <param name="filePath">path of the log file</param>
        public LogFiles(String filePath)
        {
            // The path is static, so the last constructed instance sets it for every caller.
            m_strLogPath = filePath;
        }

        /// <summary>
        /// Log Path for Files
        /// </summary>
        public static String LogPath
        {
            get { return m_strLogPath; }
            set { m_strLogPath = value; }
        }

        /// <summary>
        /// static function for writing a command into a log file(named by the same date)
        /// </summary>
        /// <param name="_cmd">command</param>
        /// <param name="_size">size of the command</param>
        /// <param name="_color">log color</param>
        public static void SaveLogFile(byte[] _cmd, int _size, int _color)
        {
            // Returns before any formatting when logging is off.
            if ( !ConfigConsole.LogActive)
                return ;

            string txt, path, color;
            txt = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss # ");
            // Bytes are written as hyphen-separated hex, e.g. {0x0A,0xFF} gives "0A-FF".
            txt += BitConverter.ToString(_cmd);
            // One file per local day named yyyyMMdd_log.html; each entry is appended to it.
            path = m_strLogPath + "/" + DateTime.Now.ToLocalTime().ToString("yyyyMMdd") + "_log.html";

            switch (_color)
            {
                case (int)enumLogColor.Red:
                    color = "red";
                    break;
                case (int)enumLogColor.Blue:
                    color = "blue";
                    break;
                case (int)enumLogColor.Orange:
                    color = "Orange";
                    break;
                case (int)enumLogColor.Silver:
                    color = "silver";
                    break;
                // Any colour value not listed above is shown green.
                default:
                    color = "green";
                    break;
            }

            txt = "<span style='color:" + color + "'>" + txt + "</span>";
            txt += "</BR>";
            WriteFile(path, txt);
        }


        /// <summary>
        /// static function for writing a command into a log file(named by the same date)
        /// </summary>
        /// <param name="_message">message to log</param>
        /// <param name="_color">log color</param>
        public static void SaveLogFile(string _message, int _color)
        {
            if (!ConfigConsole.LogActive)
                return;

            string txt, path, color;
            txt = DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss " );
            // Encoded, so markup characters in the message show as text in the HTML page.
            txt += System.Net.WebUtility.HtmlEncode(_message);
            path = m_strLogPath + "/" + DateTime.Now.ToLocalTime().ToString("yyyyMMdd") + "_log.html";

            switch (_color)
            {
                case (int)enumLogColor.Red:
                    color = "red";
                    break;
                case (int)enumLogColor.Blue:
                    color = "blue";
                    break;
                case (int)enumLogColor.Orange:
                    color = "Orange";
                    break;
                case (int)enumLogColor.Silver:
                    color = "silver";
                    break;
                default:
                    color = "green";
                    break;
            }

            txt = "<span style='color:" + color + "'>" + txt + "</span>";
            txt += "</BR>";
            WriteFile(path, txt);
        }

        /// <summary>
        /// write a file to a path
        /// </summary>
        /// <param name="_path">full path to the file( with directory and file)</param>
        /// <param name="_content">string content</param>
        private static void WriteFile(string _path, string _content)
        {
            // Checked again so that every path into the file respects the flag.
            if (!ConfigConsole.LogActive)
                return;
            // Serialises appends from different threads onto the same file.
            lock (csFileLock)
            {
                try
                {
                    // Append mode creates the file if it is missing, but the folder must already
                    // exist. Failures are dropped.
                    System.IO.StreamWriter sWriter = new System.IO.StreamWriter(_path, true);
                    sWriter.Write(_content);
                    sWriter.Close();
                    return;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// create a new log file and rename old
        /// </summary>
        public static void CreateNewLogFile()
        {
            String path = m_strLogPath + "/";
            String oldPath = path + DateTime.Now.ToLocalTime().ToString("yyyyMMdd") + "_log.html";
            // The archive name keeps the same yyyyMMdd prefix, so the pruning below ages it like
            // the daily file.
            String newPath = path + DateTime.Now.ToLocalTime().ToString("yyyyMMdd_HHmmss") + "_log.html";
            if (System.IO.File.Exists(oldPath))
            {
                System.IO.File.Move(oldPath, newPath);
                System.IO.File.Delete(oldPath);
            }
            //delete files older than 10 days
            DateTime dt;
            Int64 cutoffDay, fileDay;
            // The cutoff is the day ten days back, as a number in yyyyMMdd form.
            dt = DateTime.Now.AddDays(-10);
            Int64.TryParse(dt.ToString("yyyyMMdd"), out cutoffDay);
            string[] files = System.IO.Directory.GetFiles(m_strLogPath, "*.html");

            foreach (string file in files)
            {
                string name = System.IO.Path.GetFileName(file);
                try
                {
                    if (name.Length > 8)
                    {
                        // A name whose first eight characters are not digits parses as 0, fails
                        // the check below and is kept.
                        Int64.TryParse(name.Substring(0, 8), out fileDay);
                        //log file should be longer 8
                        if (fileDay > 2000)
                        {
                            // Only files strictly older than the cutoff day are deleted; a file
                            // from exactly ten days ago stays.
                            if (cutoffDay > fileDay)
                            {
                                System.IO.File.Delete(file);
                            }
                        }
                    }
                }
                catch (System.IO.IOException ioEx)
                {
                    // The error goes into today's log file.
                    SaveLogFile(ioEx.Message, (int)enumLogColor.Error);
                }
            }
        }

        /// <summary>
        /// delete all logs older than _olderThanDays
        /// </summary>
        /// <param name="_olderThanDays"></param>
        public static void DeleteAllLogs(Int32 _olderThanDays)
        {
            // Takes every file in the folder, whatever its extension.
            string[] files = System.IO.Directory.GetFiles(m_strLogPath, "*.*");

            foreach (string file in files)
            {
                string name = System.IO.Path.GetFileName(file);
                if (name.Length > 8)
                {
                    DateTime dtNow = DateTime.Now ;
                    DateTime dtFile;
                    // On a failed parse dtFile stays DateTime.MinValue, and the file is kept.
                    DateTime.TryParse(String.Format("{0}/{1}/{2}",name.Substring(0, 4), name.Substring(4, 2), name.Substring(6, 2)), out dtFile);
                    // Days counts whole days from midnight of the file date. With 7, a file dated
                    // seven days back is kept and one dated eight days back is deleted.
                    if (dtFile > DateTime.MinValue && dtNow.Subtract(dtFile).Days > _olderThanDays)
                    {
                        try
                        {
                            System.IO.File.Delete(file);
                        }
                        catch(Exception ex)
                        {
                            SaveLogFile(String.Format("df - {0}", ex.ToString()), (int)enumLogColor.Error);
                        }
                    }
                }
            }
        }

        private static Object csFileLock = new object();
    }
}
