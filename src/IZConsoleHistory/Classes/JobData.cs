/*
 * Describes one job file by its file name. Assigning FullName splits the name at underscores. A
 * leading 8-digit date part and 6-digit time part fill Creation, and a fourth part fills Name.
 * Display returns FullName.
 */
using System;

namespace IZConsoleHistory.Classes
{
    class JobData
    {
        public JobData()
        {
            Creation = DateTime.MinValue;
            Name = "";
        }

        public JobData(string _fullName)
        {
            Creation = DateTime.MinValue;
            // Name is reset before FullName is assigned, so the name parsed by the setter is not
            // overwritten.
            Name = "";
            FullName = _fullName;
        }

        public DateTime Creation { get; set; }
        public string Name { get; set; }
        private string fullName = string.Empty;
        public string FullName
        {
            get { return fullName; }
            set
            {
                fullName = value;
                SplitFullName(fullName);
            }
        }
        private void SplitFullName(string _fullName)
        {
            string[] parts = _fullName.Split('_');
            // A name with fewer than three parts leaves Creation and Name unchanged.
            if (parts.Length >= 3)
            {
                // Only digits and lengths are checked here; a date or time that does not exist,
                // such as a month of 13, leaves Creation as it was.
                if (parts[0].IsNumber() && parts[0].Length == 8 && parts[1].IsNumber() && parts[1].Length == 6)
                {
                    try
                    {
                        Creation = new DateTime(parts[0].Substring(0, 4).ToInt(),
                            parts[0].Substring(4, 2).ToInt(),
                            parts[0].Substring(6, 2).ToInt(),
                            parts[1].Substring(0, 2).ToInt(),
                            parts[1].Substring(2, 2).ToInt(),
                            parts[1].Substring(4, 2).ToInt());
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                    }
                }
                // For yyyyMMdd_HHmmss_x_job.xml, Name becomes "job.xml" because the extension is
                // not removed. Any fifth part is ignored.
                if (parts.Length > 3)
                    Name = parts[3];
            }
        }
        public string Display
        {
            get { return this.FullName; }
        }
    }
}
