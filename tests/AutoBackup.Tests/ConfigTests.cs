/*
 * Checks that settings written by Utils.SaveConfig come back through Utils.LoadConfig, and how
 * LoadConfig reads a hand-written Config.ini. By the assertions, a key's value is everything after
 * its "[key]" on a line, even with text before it and with "]" and trailing spaces kept. An
 * unknown key is skipped, a later line for the same key wins, a key absent from the file keeps its
 * value, and a missing file changes nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// Config.ini lies in the test host's folder and Program holds the settings for every test, and
// a started program must not see another copy: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AutoBackup.Tests
{
    public class ConfigTests : IDisposable
    {
        private readonly string file = Application.StartupPath + "\\Config.ini";

        public void Dispose()
        {
            File.Delete(this.file);
        }

        [Fact]
        public void SavedSettingsAreReadBack()
        {
            Program.database1 = "Shop";
            Program.database2 = "";
            Program.database3 = "Payroll";
            Program.database4 = "Stock";
            Program.database5 = "";
            Program.database6 = "Hr";
            Program.time = "07:45";
            Utils.SaveConfig();
            // Gives the non-empty fields another value, so they can only match if LoadConfig takes
            // them from the file.
            Program.database1 = Program.database3 = Program.database4 = Program.database6 = Program.time = "x";

            Utils.LoadConfig();

            Assert.Equal(new[] { "Shop", "", "Payroll", "Stock", "", "Hr", "07:45" }, new[]
            {
                Program.database1, Program.database2, Program.database3, Program.database4,
                Program.database5, Program.database6, Program.time
            });
        }

        [Fact]
        public void LoadConfigFollowsTheFileRules()
        {
            Program.database1 = Program.database2 = Program.database3 = "";
            Program.time = "01:00";
            // Each line tests one rule: text before the key, an unknown key, and a repeated key.
            Utils.WriteToTxt(string.Join(Environment.NewLine, new[]
            {
                "note [database1]Shop]2 ",
                "[other]Payroll",
                "[database2]Old",
                "[database2]New"
            }), this.file);

            Utils.LoadConfig();

            Assert.Equal("Shop]2 ", Program.database1);
            Assert.Equal("New", Program.database2);
            Assert.Equal("", Program.database3);
            Assert.Equal("01:00", Program.time);

            // Dispose deletes the file again, which File.Delete allows for a missing file.
            File.Delete(this.file);
            Utils.LoadConfig();
            Assert.Equal("Shop]2 ", Program.database1);
        }
    }
}
