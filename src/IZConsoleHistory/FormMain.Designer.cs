namespace IZConsoleHistory
{
    partial class FormMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.listBoxJobs = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxJobs
            // 
            this.listBoxJobs.DisplayMember = "Display";
            this.listBoxJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxJobs.Name = "listBoxJobs";
            this.listBoxJobs.TabIndex = 0;
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(400, 450);
            this.Controls.Add(this.listBoxJobs);
            this.Icon = global::IZConsoleHistory.Properties.Resources.izc;
            this.Name = "FormMain";
            this.Text = "IZConsoleHistory";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox listBoxJobs;
    }
}
