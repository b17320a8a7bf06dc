using System.Collections.Generic;
using System.Windows.Forms;
using Configs;
using IZConsoleHistory.Classes;

namespace IZConsoleHistory
{
    public partial class FormMain : Form
    {
        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, System.EventArgs e)
        {
            new FileManagement(Config.InputPath, CallBackNewJob, CallBackNewPathJobs);
        }

        /// <summary>
        /// Runs on FileManagement's thread; the items are copied there, since that thread later
        /// changes its list.
        /// </summary>
        private void CallBackNewPathJobs(List<JobData> _jobs)
        {
            JobData[] jobs = _jobs.ToArray();
            Invoke((MethodInvoker)delegate
            {
                listBoxJobs.Items.Clear();
                listBoxJobs.Items.AddRange(jobs);
            });
        }

        /// <summary>
        /// Runs on FileManagement's thread.
        /// </summary>
        private void CallBackNewJob(JobData _jobData, bool _delete)
        {
            Invoke((MethodInvoker)delegate
            {
                if (_delete)
                    listBoxJobs.Items.Remove(_jobData);
                else
                    listBoxJobs.Items.Add(_jobData);
            });
        }
    }
}
