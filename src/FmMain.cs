/*
 * Schedules and runs daily SQL Server backups from a small window that stays open. The constructor
 * builds a System.Timers.Timer whose Elapsed handler compares the current HH:mm with Program.time.
 * On a match it marshals beginThread onto the UI thread, which stops the timer and locks the
 * inputs, then starts backup on a background thread. backup issues BACKUP DATABASE for each of the
 * six configured names into a timestamped folder, zips that folder and marshals endThread back to
 * restart the timer. Settings are shared through Program's static fields, which loadConfig and
 * saveConfig move between Utils' config file and the controls.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace AutoBackup
{
    public partial class FmMain : Form
    {
        /// <summary>
        /// Created in the constructor and started in FmMain_Load. beginThread stops it for the
        /// length of a backup and endThread starts it again, so ticks are paused while backup runs.
        /// </summary>
        private System.Timers.Timer timer;

        /// <summary>
        /// Folder of the current run, ending in a backslash. It is set by backup and used both to
        /// build each .bak path and as the source folder of the zip.
        /// </summary>
        private string path = "";

        public FmMain()
        {
            this.InitializeComponent();
            this.timer = new System.Timers.Timer();
            // 60 000 ms gives one check per minute, which matches the minute resolution of the
            // HH:mm comparison below. Each tick then sets the next one to second 30 of the coming
            // minute, so drift never lets a tick skip over a minute.
            this.timer.Interval = 60000.0;
            // No SynchronizingObject is set, so Elapsed fires on a thread-pool thread. That is why
            // the handler reaches the form only through Invoke.
            this.timer.Elapsed += new ElapsedEventHandler(this.Timer_Elapsed);
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Worked example: a tick at 10:15:12.000 is 12 000 ms into its minute, so the interval
            // becomes 90 000 - 12 000 = 78 000 ms and the next tick comes at 10:16:30. The result
            // always lies in the range (30 000, 90 000] ms.
            this.timer.Interval = 90000.0 - DateTime.Now.TimeOfDay.TotalMilliseconds % 60000.0;
            // Program.time holds the picker's text in its HH:mm custom format, so this string
            // match succeeds only during the chosen minute. An empty saved time never matches, and
            // then no backup runs.
            if (DateTime.Now.ToString("HH:mm") == Program.time)
            {
                // Invoke blocks until beginThread has finished on the UI thread. So the timer is
                // stopped and the inputs are locked before the worker thread below starts.
                base.Invoke(new FmMain.DelegateBeginThread(this.beginThread));
                new Thread(new ThreadStart(this.backup))
                {
                    // A background thread does not keep the process alive once the UI message loop
                    // ends.
                    IsBackground = true
                }.Start();
            }
        }

        private void FmMain_Load(object sender, EventArgs e)
        {
            // Config is loaded before the timer starts because every tick reads Program.time.
            this.loadConfig();
            this.timer.Start();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // saveConfig writes the controls to Config.ini through Program's fields. loadConfig
            // then reads the file back, so the form shows what was actually stored.
            this.saveConfig();
            this.loadConfig();
            MessageBox.Show("保存成功");
        }

        /// <summary>
        /// Runs on the UI thread via Invoke. It resets the bar to 0 of 8 and disables the six name
        /// boxes, the time picker and Save, so the settings are not edited during a run. It also
        /// clears the six per-database result labels.
        /// </summary>
        private void beginThread()
        {
            this.timer.Stop();
            this.progressBar1.Visible = true;
            this.progressBar1.Maximum = 8;
            this.progressBar1.Value = 0;
            this.txtDatabase6.Enabled = false;
            this.dateTime.Enabled = false;
            this.txtDatabase5.Enabled = false;
            this.txtDatabase4.Enabled = false;
            this.txtDatabase3.Enabled = false;
            this.txtDatabase2.Enabled = false;
            this.txtDatabase1.Enabled = false;
            this.btnSave.Enabled = false;
            this.lbInfo6.Text = "";
            this.lbInfo5.Text = "";
            this.lbInfo4.Text = "";
            this.lbInfo3.Text = "";
            this.lbInfo2.Text = "";
            this.lbInfo1.Text = "";
        }

        /// <summary>
        /// Counterpart of beginThread, invoked from both the success path and the failure path of
        /// backup. It restarts the timer, hides the bar and re-enables the inputs. The per-database
        /// labels keep their last messages.
        /// </summary>
        private void endThread()
        {
            this.timer.Start();
            this.progressBar1.Visible = false;
            this.txtDatabase6.Enabled = true;
            this.dateTime.Enabled = true;
            this.txtDatabase5.Enabled = true;
            this.txtDatabase4.Enabled = true;
            this.txtDatabase3.Enabled = true;
            this.txtDatabase2.Enabled = true;
            this.txtDatabase1.Enabled = true;
            this.btnSave.Enabled = true;
        }

        /// <summary>
        /// Routes a message to a label. Id 0 is the status strip, where the text is also copied
        /// into the tooltip. Ids 1 to 6 are the rows beside txtDatabase1 to txtDatabase6. Any other
        /// id is ignored.
        /// </summary>
        private void setInfo(int id, string text)
        {
            switch (id)
            {
            case 0:
                this.lbInfo.Text = text;
                this.lbInfo.ToolTipText = text;
                return;
            case 1:
                this.lbInfo1.Text = text;
                return;
            case 2:
                this.lbInfo2.Text = text;
                return;
            case 3:
                this.lbInfo3.Text = text;
                return;
            case 4:
                this.lbInfo4.Text = text;
                return;
            case 5:
                this.lbInfo5.Text = text;
                return;
            case 6:
                this.lbInfo6.Text = text;
                return;
            default:
                return;
            }
        }

        private void addProgressBar()
        {
            // The guard keeps Value from exceeding Maximum, which would throw. backup calls this
            // seven times against a Maximum of 8.
            if (this.progressBar1.Value < this.progressBar1.Maximum)
            {
                this.progressBar1.Value++;
            }
        }

        private void loadConfig()
        {
            // Fills Program's fields from Config.ini. If the file is missing or unreadable, the
            // fields keep their current values, which start as empty strings.
            Utils.LoadConfig();
            this.txtDatabase1.Text = Program.database1;
            this.txtDatabase2.Text = Program.database2;
            this.txtDatabase3.Text = Program.database3;
            this.txtDatabase4.Text = Program.database4;
            this.txtDatabase5.Text = Program.database5;
            this.txtDatabase6.Text = Program.database6;
            this.dateTime.Text = Program.time;
        }

        private void saveConfig()
        {
            Program.database1 = this.txtDatabase1.Text;
            Program.database2 = this.txtDatabase2.Text;
            Program.database3 = this.txtDatabase3.Text;
            Program.database4 = this.txtDatabase4.Text;
            Program.database5 = this.txtDatabase5.Text;
            Program.database6 = this.txtDatabase6.Text;
            // Text here is the picker's HH:mm rendering, the exact form that Timer_Elapsed
            // compares against.
            Program.time = this.dateTime.Text;
            Utils.SaveConfig();
        }

        /// <summary>
        /// Runs on the background thread started by Timer_Elapsed. Every UI update goes through
        /// Invoke with the delegates declared at the end of the class.
        /// </summary>
        private void backup()
        {
            try
            {
                if (!Directory.Exists(Application.StartupPath + "\\Backup"))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\Backup");
                }
                if (!Directory.Exists(Application.StartupPath + "\\Backup\\" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm")))
                {
                    Directory.CreateDirectory(Application.StartupPath + "\\Backup\\" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm"));
                }
                // Connects to the default instance on the local machine with Windows
                // authentication. It uses master, so any database on that instance can be named in
                // BACKUP DATABASE.
                SqlConnection sqlConnection = new SqlConnection("Data Source=(local);Initial Catalog=master;Integrated Security=True");
                sqlConnection.Open();
                SqlCommand sqlCommand = new SqlCommand();
                // Zero means no time limit, so a long backup is not cut off by the client.
                sqlCommand.CommandTimeout = 0;
                sqlCommand.Connection = sqlConnection;
                // stamp names both the run folder holding the .bak files and the zip beside it:
                // Backup\<stamp>\ and Backup\<stamp>.zip.
                string stamp = DateTime.Now.ToString("yyyy_MM_dd_HH_mm");
                this.path = Application.StartupPath + "\\Backup\\" + stamp + "\\";
                // There is one progress step before each of the six slots and one after the last,
                // seven in all. Empty slots still advance the bar.
                base.Invoke(new FmMain.DelegateAddProgressBar(this.addProgressBar));
                // An empty name skips this slot. Its row label stays blank because beginThread
                // cleared it.
                if (Program.database1.Length > 0)
                {
                    // Each slot has its own try, so a failure such as an unknown database or a
                    // disk error is shown on that row and the remaining slots still run.
                    try
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            1,
                            "开始备份..."
                        });
                        // Both the database name and the target file are passed as parameters,
                        // which BACKUP DATABASE accepts. The file is written by the SQL Server
                        // service process, not by this program.
                        sqlCommand.CommandText = "BACKUP DATABASE @database TO DISK = @disk";
                        // One command object is reused for all six slots, so the previous slot's
                        // parameters are cleared before new ones are added.
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.AddWithValue("@database", Program.database1);
                        // For a database named Sales this becomes
                        // <startup>\Backup\<stamp>\Sales.bak.
                        sqlCommand.Parameters.AddWithValue("@disk", this.path + Program.database1 + ".bak");
                        // Blocks until the server has finished this backup.
                        sqlCommand.ExecuteNonQuery();
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            1,
                            "备份成功"
                        });
                    }
                    catch (Exception ex)
                    {
                        // The exception text replaces the start message on this row.
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            1,
                            ex.Message
                        });
                    }
                }
                base.Invoke(new FmMain.DelegateAddProgressBar(this.addProgressBar));
                // Slots 2 to 6 repeat slot 1 step for step, each reporting on its own row.
                if (Program.database2.Length > 0)
                {
                    try
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            2,
                            "开始备份..."
                        });
                        sqlCommand.CommandText = "BACKUP DATABASE @database TO DISK = @disk";
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.AddWithValue("@database", Program.database2);
                        sqlCommand.Parameters.AddWithValue("@disk", this.path + Program.database2 + ".bak");
                        sqlCommand.ExecuteNonQuery();
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            2,
                            "备份成功"
                        });
                    }
                    catch (Exception ex)
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            2,
                            ex.Message
                        });
                    }
                }
                base.Invoke(new FmMain.DelegateAddProgressBar(this.addProgressBar));
                if (Program.database3.Length > 0)
                {
                    try
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            3,
                            "开始备份..."
                        });
                        sqlCommand.CommandText = "BACKUP DATABASE @database TO DISK = @disk";
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.AddWithValue("@database", Program.database3);
                        sqlCommand.Parameters.AddWithValue("@disk", this.path + Program.database3 + ".bak");
                        sqlCommand.ExecuteNonQuery();
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            3,
                            "备份成功"
                        });
                    }
                    catch (Exception ex)
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            3,
                            ex.Message
                        });
                    }
                }
                base.Invoke(new FmMain.DelegateAddProgressBar(this.addProgressBar));
                if (Program.database4.Length > 0)
                {
                    try
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            4,
                            "开始备份..."
                        });
                        sqlCommand.CommandText = "BACKUP DATABASE @database TO DISK = @disk";
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.AddWithValue("@database", Program.database4);
                        sqlCommand.Parameters.AddWithValue("@disk", this.path + Program.database4 + ".bak");
                        sqlCommand.ExecuteNonQuery();
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            4,
                            "备份成功"
                        });
                    }
                    catch (Exception ex)
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            4,
                            ex.Message
                        });
                    }
                }
                base.Invoke(new FmMain.DelegateAddProgressBar(this.addProgressBar));
                if (Program.database5.Length > 0)
                {
                    try
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            5,
                            "开始备份..."
                        });
                        sqlCommand.CommandText = "BACKUP DATABASE @database TO DISK = @disk";
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.AddWithValue("@database", Program.database5);
                        sqlCommand.Parameters.AddWithValue("@disk", this.path + Program.database5 + ".bak");
                        sqlCommand.ExecuteNonQuery();
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            5,
                            "备份成功"
                        });
                    }
                    catch (Exception ex)
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            5,
                            ex.Message
                        });
                    }
                }
                base.Invoke(new FmMain.DelegateAddProgressBar(this.addProgressBar));
                if (Program.database6.Length > 0)
                {
                    try
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            6,
                            "开始备份..."
                        });
                        sqlCommand.CommandText = "BACKUP DATABASE @database TO DISK = @disk";
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.AddWithValue("@database", Program.database6);
                        sqlCommand.Parameters.AddWithValue("@disk", this.path + Program.database6 + ".bak");
                        sqlCommand.ExecuteNonQuery();
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            6,
                            "备份成功"
                        });
                    }
                    catch (Exception ex)
                    {
                        base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                        {
                            6,
                            ex.Message
                        });
                    }
                }
                // This is the seventh and last step, taken before zipping.
                base.Invoke(new FmMain.DelegateAddProgressBar(this.addProgressBar));
                // The zip step does not need the connection, so the command and the connection are
                // released first.
                sqlCommand.Dispose();
                sqlConnection.Dispose();
                // Packs the run folder into a zip beside it and leaves the folder itself in place.
                // If the zip already exists, CreateFromDirectory throws and the outer catch
                // reports the error.
                this.zip(this.path, Application.StartupPath + "\\Backup\\" + stamp + ".zip");
                base.Invoke(new FmMain.DelegateEndThread(this.endThread));
            }
            catch (Exception ex)
            {
                // Reached when creating a folder, connecting or zipping fails. endThread runs
                // first so the timer resumes, then the message goes to the status strip.
                base.Invoke(new FmMain.DelegateEndThread(this.endThread));
                base.Invoke(new FmMain.DelegateSetLabel(this.setInfo), new object[]
                {
                    0,
                    ex.Message
                });
            }
        }

        /// <summary>
        /// Uses the two-argument overload, which leaves out the base directory, so the archive
        /// holds the .bak files at its root.
        /// </summary>
        private void zip(string path, string zipName)
        {
            ZipFile.CreateFromDirectory(path, zipName);
        }

        /// <summary>
        /// Cancels every close request, including the title-bar button, and shows a notice in the
        /// status strip instead. The process therefore has to be ended from outside.
        /// </summary>
        private void FmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.lbInfo.Text = "请在进程管理器中关闭";
            e.Cancel = true;
        }

        /// <summary>
        /// These four delegate types give Invoke a concrete type for each UI callback made from the
        /// timer and worker threads.
        /// </summary>
        private delegate void DelegateAddProgressBar();

        private delegate void DelegateBeginThread();

        private delegate void DelegateEndThread();

        private delegate void DelegateSetLabel(int id, string text);
    }
}
