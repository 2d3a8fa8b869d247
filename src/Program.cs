/*
 * Entry point, and holder of the shared settings. The seven static strings are filled by
 * Utils.LoadConfig, edited through FmMain and read by its timer and backup code.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace AutoBackup
{
    internal static class Program
    {
        /// <summary>
        /// Backup time in HH:mm. It is empty until loaded, and an empty value never matches a tick.
        /// </summary>
        public static string time = "";

        public static string database1 = "";

        public static string database2 = "";

        public static string database3 = "";

        public static string database4 = "";

        public static string database5 = "";

        public static string database6 = "";

        [STAThread]
        private static void Main()
        {
            // A second copy exits without showing a window.
            if (Program.AppAlreadyRunning())
            {
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FmMain());
        }

        /// <summary>
        /// Matches by process name only, so any other process with the same name counts. The scan
        /// stops at the first hit.
        /// </summary>
        private static bool AppAlreadyRunning()
        {
            Process currentProcess = Process.GetCurrentProcess();
            foreach (Process process in Process.GetProcesses())
            {
                if (process.Id != currentProcess.Id && process.ProcessName == currentProcess.ProcessName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
