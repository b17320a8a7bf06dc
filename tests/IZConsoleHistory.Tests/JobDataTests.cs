/*
 * Checks how JobData splits a file name shaped yyyyMMdd_HHmmss_x_name into Creation and Name, and
 * what keeps its default when the name does not match.
 */
using System;
using IZConsoleHistory.Classes;
using Xunit;

namespace IZConsoleHistory.Tests
{
    public class JobDataTests
    {
        [Fact]
        public void FileNameGivesCreationAndName()
        {
            JobData job = new JobData("20261201_101500_x_Poster.xml");
            Assert.Equal(new DateTime(2026, 12, 1, 10, 15, 0), job.Creation);
            Assert.Equal("Poster.xml", job.Name);
            Assert.Equal("20261201_101500_x_Poster.xml", job.Display);
        }

        [Fact]
        public void OtherNamesKeepDefaults()
        {
            JobData job = new JobData("2026_10_x_Poster.xml");
            Assert.Equal(DateTime.MinValue, job.Creation);
            Assert.Equal("Poster.xml", job.Name);
            // Month 13 is no valid date, so Creation keeps DateTime.MinValue.
            job = new JobData("20261301_101500_x_Poster.xml");
            Assert.Equal(DateTime.MinValue, job.Creation);
            // Without the underscore parts, Name stays empty.
            job = new JobData("Poster.xml");
            Assert.Equal(DateTime.MinValue, job.Creation);
            Assert.Equal("", job.Name);
        }
    }
}
