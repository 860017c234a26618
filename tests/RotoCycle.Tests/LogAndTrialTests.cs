/*
 * Checks two helpers that keep state in files. ErrorLog appends entries to the file at
 * clsException.sErrorFilePath, and the test reads only the text added after its own calls.
 * GetInstallationDate stores the first-run date under Licenses and keeps returning that date.
 */
using System;
using System.IO;
using LicenseValidation;
using RotoCycle.Helper;
using Xunit;

namespace RotoCycle.Tests
{
    public class LogAndTrialTests
    {
        private static string LogText()
        {
            // A missing log reads as empty, so the Substring at the next step also works on a
            // first run.
            return File.Exists(clsException.sErrorFilePath) ? File.ReadAllText(clsException.sErrorFilePath) : "";
        }

        [Fact]
        public void ErrorLogAppendsClassMethodAndMessage()
        {
            string before = LogText();

            clsException.ErrorLog(new InvalidOperationException("disk full"), "RotoCycle.UI.Simulation", "btnSave_Click", "saving run.cyc");
            // An entry with no exception and no details writes neither an Error Message line nor a
            // Details line.
            clsException.ErrorLog(null, "RotoCycle.UI.App", "Application_Startup");

            string added = LogText().Substring(before.Length);
            Assert.Contains("Class Name: RotoCycle.UI.Simulation", added);
            Assert.Contains("Method Name: btnSave_Click", added);
            Assert.Contains("Details: saving run.cyc", added);
            Assert.Contains("Error Message: disk full", added);
            // Starts at the last "Error Logging" header, so these checks see only the second
            // entry.
            string second = added.Substring(added.LastIndexOf("Error Logging"));
            Assert.Contains("Class Name: RotoCycle.UI.App", second);
            Assert.DoesNotContain("Error Message", second);
            Assert.DoesNotContain("Details", second);
        }

        [Fact]
        public void InstallationDateIsWrittenOnceAndKept()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Licenses", "LicenseType.txt");
            // Deleting the file forces the first-run path.
            if (File.Exists(file))
                File.Delete(file);
            string today = DateTime.Now.ToString("yyyyMMdd");

            // The returned text may hold '\0' characters, so they are removed before comparing it
            // with today's yyyyMMdd.
            Assert.Equal(today, ValidateLicense.GetInstallationDate().Replace("\0", ""));
            string stored = File.ReadAllText(file);
            // The date isn't kept in the file as plain yyyyMMdd text.
            Assert.DoesNotContain(today, stored);
            Assert.Equal(today, ValidateLicense.GetInstallationDate().Replace("\0", ""));
            // A second call returns the same date and leaves the file as it was.
            Assert.Equal(stored, File.ReadAllText(file));

            File.WriteAllText(file, "");
            // An emptied file is handled like a missing one and gives today's date again.
            Assert.Equal(today, ValidateLicense.GetInstallationDate().Replace("\0", ""));
        }
    }
}
