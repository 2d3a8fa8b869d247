/*
 * Drives an FmMain made fresh for each test, disposing it and Config.ini afterwards. Showing the
 * form must fill its controls from the saved file. Calling the private Timer_Elapsed handler must
 * set the private timer's interval so the next tick lands near second 30. Closing must leave the
 * form visible with a status text.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AutoBackup.Tests
{
    public class FormTests : IDisposable
    {
        // Far from now, so the shown form's minute timer never starts a backup.
        private readonly string time = DateTime.Now.AddHours(12).ToString("HH:mm");

        private readonly FmMain form = new FmMain();

        public void Dispose()
        {
            this.form.Dispose();
            File.Delete(Application.StartupPath + "\\Config.ini");
        }

        [Fact]
        public void LoadShowsTheSavedSettings()
        {
            Utils.WriteToTxt("[database1]Shop" + Environment.NewLine + "[database6]Hr" + Environment.NewLine
                + "[time]" + this.time + Environment.NewLine, Application.StartupPath + "\\Config.ini");

            this.form.Show();

            Assert.Equal("Shop", this.form.Controls.Find("txtDatabase1", true)[0].Text);
            Assert.Equal("Hr", this.form.Controls.Find("txtDatabase6", true)[0].Text);
            Assert.Equal(this.time, this.form.Controls.Find("dateTime", true)[0].Text);
        }

        [Fact]
        public void EachTickSetsTheNextToTheMiddleOfTheComingMinute()
        {
            // Away from second 30, where a tick left a minute on would land as well.
            if (DateTime.Now.Second >= 28 && DateTime.Now.Second <= 33)
            {
                // A start at second 28 moves to 35 and one at 33 moves to 40, both clear of the
                // asserted range.
                Thread.Sleep(7000);
            }
            Program.time = this.time;

            // The private handler is called by reflection with a null sender and null arguments,
            // so no real minute has to pass.
            typeof(FmMain).GetMethod("Timer_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.form, new object[] { null, null });

            System.Timers.Timer timer = (System.Timers.Timer)typeof(FmMain).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this.form);
            // At 10:15:12 the expected interval is about 78000 ms, and 12 s plus 78 s gives second
            // 30; the range of 29 to 31 absorbs the time spent between the call and this line.
            Assert.InRange(DateTime.Now.AddMilliseconds(timer.Interval).Second, 29, 31);
        }

        [Fact]
        public void ClosingIsRefused()
        {
            Program.time = this.time;
            this.form.Show();

            // Close is expected to be cancelled: the form must stay visible and the status strip's
            // first item must show the fixed text.
            this.form.Close();

            Assert.True(this.form.Visible);
            Assert.Equal("请在进程管理器中关闭", this.form.Controls.OfType<StatusStrip>().Single().Items[0].Text);
        }
    }
}
