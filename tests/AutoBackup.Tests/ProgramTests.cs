/*
 * Each test gets its own temporary folder with AutoBackup.exe and the renamed runtime. Every
 * started process is tracked, and Dispose kills those still running before deleting the folder.
 * One test checks that a second start exits while the first keeps running. The other saves a
 * Config.ini whose time is the next minute, waits for that minute's zip under Backup, and compares
 * its entries with the .mdf files in stubs/SqlServer/Data. Nothing has no file there and the empty
 * keys name no database, so only Payroll.bak and Shop.bak are expected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Xunit;

namespace AutoBackup.Tests
{
    /// <summary>
    /// Starts the built program as the README does: through a copy of the mono runtime named
    /// AutoBackup beside AutoBackup.exe, in a fresh folder, with this process's environment.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AutoBackup.Tests." + Guid.NewGuid().ToString("N"));

        private readonly List<Process> started = new List<Process>();

        public ProgramTests()
        {
            Directory.CreateDirectory(this.folder);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AutoBackup.exe"), Path.Combine(this.folder, "AutoBackup.exe"));
            // The shell resolves mono's path through any links and copies the binary to the path
            // passed as $0; waiting makes sure the copy exists before a test starts it.
            Process.Start("sh", "-c 'cp \"$(readlink -f \"$(command -v mono)\")\" \"$0\"' " + Path.Combine(this.folder, "AutoBackup")).WaitForExit();
        }

        public void Dispose()
        {
            // Only live processes are killed, and each is waited for so the folder can be deleted.
            foreach (Process process in this.started.Where(process => !process.HasExited))
            {
                process.Kill();
                process.WaitForExit();
            }
            Directory.Delete(this.folder, true);
        }

        [Fact]
        public void SecondStartReturnsWhileTheFirstRuns()
        {
            Process first = this.Start();
            // Five seconds give the first instance time to start before it is checked and the
            // second start is made.
            Thread.Sleep(5000);
            Assert.False(first.HasExited);

            Process second = this.Start();

            // The second instance must exit within 20 seconds, and the first must still be running
            // afterwards.
            Assert.True(second.WaitForExit(20000));
            Assert.False(first.HasExited);
        }

        [Fact]
        public void BackupRunsAtTheSavedMinuteAndZipsTheRun()
        {
            // The first tick comes a minute after the start: start early enough in this minute
            // that it falls in the next one.
            if (DateTime.Now.Second > 45)
            {
                // At second 50 this sleeps 11 seconds, to second 1 of the next minute; the first
                // tick then comes at second 1 of the minute after, the one saved in the file.
                Thread.Sleep((61 - DateTime.Now.Second) * 1000);
            }
            DateTime minute = DateTime.Now.AddMinutes(1);
            File.WriteAllText(Path.Combine(this.folder, "Config.ini"), "[database1]Shop\n[database2]Nothing\n[database3]Payroll\n[database4]\n[database5]\n[database6]\n[time]" + minute.ToString("HH:mm") + "\n");
            // The zip is named after the saved minute in yyyy_MM_dd_HH_mm form, so the wait below
            // looks for exactly this run's archive.
            string zip = Path.Combine(this.folder, "Backup", minute.ToString("yyyy_MM_dd_HH_mm") + ".zip");
            this.Start();

            // Polls once a second for up to 150 seconds.
            for (int i = 0; i < 150 && !File.Exists(zip); i++)
            {
                Thread.Sleep(1000);
            }
            // Two more seconds let the archive be finished before it is opened.
            Thread.Sleep(2000);

            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "stubs", "SqlServer", "Data");
            using (ZipArchive archive = ZipFile.OpenRead(zip))
            {
                Assert.Equal(new[] { "Payroll.bak", "Shop.bak" }, archive.Entries.Select(entry => entry.FullName).OrderBy(name => name));
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    using (StreamReader reader = new StreamReader(entry.Open()))
                    {
                        Assert.Equal(File.ReadAllText(Path.Combine(data, Path.ChangeExtension(entry.Name, ".mdf"))), reader.ReadToEnd());
                    }
                }
            }
        }

        private Process Start()
        {
            // The runtime copy gets AutoBackup.exe as its argument and runs in the fresh folder,
            // where Config.ini and Backup lie.
            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(this.folder, "AutoBackup"), "AutoBackup.exe");
            startInfo.WorkingDirectory = this.folder;
            startInfo.UseShellExecute = false;
            this.started.Add(Process.Start(startInfo));
            return this.started.Last();
        }
    }
}
