/*
 * Polls a folder of XML job files on a background thread and reports changes through two
 * callbacks, which run on that thread. Each cycle reloads ConfigConsole or Config when its file's
 * write time changes. A Config reload re-reads InputPath and sends the whole job list to
 * callBackNewPathJobs. Other cycles compare the folder with arJobs and report each added or
 * vanished file to callBackNewJob.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Configs;
using System.Threading;

namespace IZConsoleHistory.Classes
{
    class FileManagement
    {
        /// <summary>
        /// The flag is false for a newly found file and true for one that has disappeared.
        /// </summary>
        public delegate void CallBackNewJob(JobData jobData, bool _delete);
        public delegate void CallBackNewPathJobs(List<JobData> _jobs);
        private CallBackNewJob callBackNewJob;
        private CallBackNewPathJobs callBackNewPathJobs;
        private string directoryPath = "";
        private List<JobData> arJobs = new List<JobData>();
        public FileManagement(string _directoryPath, CallBackNewJob _cbNewJob, CallBackNewPathJobs _cbNewPathJobs)
        {
            directoryPath = _directoryPath;
            callBackNewJob = _cbNewJob;
            callBackNewPathJobs = _cbNewPathJobs;
            // The polling thread starts inside the constructor, so both callbacks must be ready
            // beforehand. IsBackground lets the process exit while the loop still runs.
            Thread thread = new Thread(StartFindFiles);
            thread.IsBackground = true;
            thread.Start();
        }

        private void StartFindFiles()
        {
            // Both stamps start at the current time. The console file reloads only when written
            // after start (>), but the path file reloads on any different time (!=), so an older
            // file triggers a reload on the first pass.
            DateTime lastDataConsoleFile = DateTime.Now;
            DateTime lastDataPathFile = DateTime.Now;
            // Cleared after a full list is sent, which skips the next comparison pass once. The
            // else branch sets it back.
            bool bSendJobData = true;
            DateTime newWriteTime;
            while (true)
            {
                if (ConfigConsole.ConfigFilePath.Length > 0)
                {
                    newWriteTime = File.GetLastWriteTime(ConfigConsole.ConfigFilePath);

                    if (newWriteTime > lastDataConsoleFile)
                    {
                        lastDataConsoleFile = newWriteTime;
                        ConfigConsole.LoadFile(ConfigConsole.ConfigFilePath);
                    }
                }
                Thread.Sleep(50);
                if (Config.ConfigFilePath.Length > 0)
                {
                    newWriteTime = File.GetLastWriteTime(Config.ConfigFilePath);
                    if (newWriteTime != lastDataPathFile)
                    {
                        lastDataPathFile = newWriteTime;
                        Config.LoadFile(Config.ConfigFilePath);
                        directoryPath = Config.InputPath;
                        string[] fileNames = Directory.Exists(directoryPath) ? Directory.GetFiles(directoryPath, "*.xml") : new string[0];

                        arJobs = fileNames.Where(item => !IsCurrentKeys(item)).Select(item => new JobData(Path.GetFileName(item))).ToList();
                        callBackNewPathJobs(arJobs);
                        bSendJobData = false;
                    }
                }
                Thread.Sleep(50);
                if (bSendJobData)
                {
                    if (Directory.Exists(directoryPath))
                    {
                        string[] fileNames = Directory.GetFiles(directoryPath, "*.xml");

                        if (fileNames.Count() > 0)
                        {
                            for (int ii = 0; ii < fileNames.Count(); ii++)
                            {
                                if (!IsCurrentKeys(fileNames[ii]))
                                {
                                    JobData jobData = new JobData();
                                    string findJobData = "";
                                    string sFileName = Path.GetFileName(fileNames[ii]);
                                    if (IsValidJobName(sFileName, ref jobData, ref findJobData))
                                    {
                                        // Matching by FullName keeps an already listed file from
                                        // being reported again.
                                        if (arJobs.FindIndex(item => item.FullName == sFileName) < 0)
                                        {
                                            arJobs.Add(jobData);
                                            callBackNewJob(jobData, false);
                                        }
                                    }
                                }
                            }
                        }
                        // Names in arJobs that are no longer in the folder are reported with
                        // delete=true and then dropped. For example, with a.xml and b.xml listed
                        // and only a.xml on disk, b.xml is removed. If the folder is missing, this
                        // step does not run.
                        string[] arFindDelete = arJobs.Select(item => item.FullName).Except(fileNames.Select(item => Path.GetFileName(item))).ToArray();
                        for (int ii = 0; ii < arFindDelete.Length; ii++)
                        {
                            string s = arFindDelete[ii];
                            JobData data = arJobs.Find(item => item.FullName == s);
                            callBackNewJob(data, true);
                            arJobs.Remove(data);
                        }
                    }
                }
                else
                {
                    bSendJobData = true;
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// A case-insensitive substring match on the whole path, so a folder name containing it
        /// hides every file inside.
        /// </summary>
        private static bool IsCurrentKeys(string _path)
        {
            return _path.ToLower().Contains("currentkeys");
        }

        /// <summary>
        /// Assigning FullName also parses the creation date and name. The method returns true for
        /// every name and leaves _name unchanged.
        /// </summary>
        private bool IsValidJobName(string _jobName, ref JobData _jobData, ref string _name)
        {
            _jobData.FullName = _jobName;
            return true;
        }
    }
}
