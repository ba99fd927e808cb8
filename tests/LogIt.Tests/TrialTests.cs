/*
 * Drives the installer, the trial licensing, the About dialog, the interval dialog and the popup
 * timer through real forms, with each test running inside Gui.run after Gui.freshData. Trial state
 * lives in the LTLReg value under HKLM Software\Licenses. The helpers read, write or delete that
 * value directly, so a test can back-date the trial start before calling the installer or
 * Registration. encode rebuilds the installer's 17-character layout, so stored values can be
 * compared with it or forged for earlier times.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using LogItInstall1;
using Microsoft.Win32;
using Xunit;

namespace LogIt.Tests
{
    public class TrialTests
    {
        static string trialStart()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\Licenses");
            // The result is null when the key does not exist; otherwise the stored value is cast
            // to string.
            return key == null ? null : (string)key.GetValue("LTLReg");
        }

        static void setTrialStart(string value)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey("Software\\Licenses");
            // Passing false to DeleteValue keeps it from throwing when the value is already
            // absent, so clearing twice is harmless.
            if (value == null) key.DeleteValue("LTLReg", false);
            else key.SetValue("LTLReg", value);
            key.Close();
        }

        /// <summary>
        /// The installer's layout: hour, year, month, day, minute.
        /// </summary>
        static string encode(DateTime t)
        {
            // Example: hour 9 gives "09", month 3 gives "0011", day 9 gives "01001" and minute 45
            // gives "02d". The field widths 2+3+4+5+3 total 17, matching the length assertion
            // below.
            return string.Format("{0:x}", t.Hour).PadLeft(2, '0') + string.Format("{0:x}", t.Year).PadLeft(3, '0')
                + Convert.ToString(t.Month, 2).PadLeft(4, '0') + Convert.ToString(t.Day, 2).PadLeft(5, '0')
                + string.Format("{0:x}", t.Minute).PadLeft(3, '0');
        }

        /// <summary>
        /// Shows About for the main form, as the start does, closes it and tells whether the main
        /// form is still there.
        /// </summary>
        static bool mainFormSurvivesAbout()
        {
            LogIt main = LogIt.instance();
            About about = new About(main);
            about.Show();
            about.Close();
            // The tests below expect the main form to be disposed once About closes while the
            // trial is expired or missing.
            return !main.IsDisposed;
        }

        [Fact]
        public void installerWritesTrialStartOnce()
        {
            Gui.run(() =>
            {
                Gui.freshData();
                setTrialStart(null);
                new Installer1().Install(new Hashtable());
                // Substring(2, 12) skips the hour and keeps year, month and day, so the check does
                // not depend on the hour or minute of the install.
                Assert.Equal(encode(DateTime.Now).Substring(2, 12), trialStart().Substring(2, 12));
                Assert.Equal(17, trialStart().Length);
                // A start written just now leaves the full 31 days.
                Assert.Equal(31, Registration.instance().getTrialDaysLeft());
                Assert.True(mainFormSurvivesAbout());

                // A reinstall never moves the trial start forward.
                string earlier = encode(DateTime.Now.AddDays(-40));
                setTrialStart(earlier);
                new Installer1().Install(new Hashtable());
                Assert.Equal(earlier, trialStart());
                // 31 − 40 = −9, so the kept earlier start puts the trial nine days past its end.
                Assert.Equal(-9, Registration.instance().getTrialDaysLeft());
                Assert.False(mainFormSurvivesAbout());

                setTrialStart(null);
                // With no value stored at all, Registration reports −1, which also counts as
                // expired.
                Assert.Equal(-1, Registration.instance().getTrialDaysLeft());
                Assert.False(mainFormSurvivesAbout());
            });
        }

        [Fact]
        public void aboutRefusesMadeUpKey()
        {
            Gui.run(() =>
            {
                Gui.freshData();
                setTrialStart(encode(DateTime.Now));
                About about = new About(LogIt.instance());
                about.Show();
                // The start encoded just now reads as 31 days left.
                Assert.Equal("(Unregistered): 31 days left in trial period.", Gui.find<Label>(about, "lblStatusText").Text);
                foreach (string box in new string[] { "txtReg1", "txtReg2", "txtReg3", "txtReg4" })
                {
                    Gui.find<TextBox>(about, box).Text = "ABCD";
                }
                // The answer is armed before the click because the message appears during
                // PerformClick; message() then returns the text that was shown.
                Func<string> message = Gui.answerMessage("");
                Gui.find<Button>(about, "btnRegister").PerformClick();
                Assert.Equal("Invalid Registration", message());
                Assert.False(Registration.instance().isRegistered());
            });
        }

        [Fact]
        public void intervalReachesTimerAndSetting()
        {
            Gui.run(() =>
            {
                Gui.freshData();
                LogIt main = LogIt.instance();
                WindowInterval win = new WindowInterval();
                win.Show();
                TextBox minutes = Gui.find<TextBox>(win, "txtInterval");
                Assert.Equal(Config.instance().WindowInterval.ToString(), minutes.Text);

                // A zero, a fraction and a non-number are each rejected, and the dialog stays
                // open.
                foreach (string bad in new string[] { "0", "1.5", "soon" })
                {
                    minutes.Text = bad;
                    Func<string> message = Gui.answerMessage("Set Interval");
                    Gui.find<Button>(win, "btnOK").PerformClick();
                    Assert.Equal("The interval must be a whole number of minutes above 0.", message());
                    Assert.True(win.Visible);
                }

                minutes.Text = "15";
                Gui.find<Button>(win, "btnOK").PerformClick();
                Assert.False(win.Visible);
                // 15 minutes × 60000 ms gives 900000 ms.
                Assert.Equal(15 * 60000, Gui.field<Timer>(main, "timerPopup").Interval);
                // Reload rereads the stored settings, so the check proves the value was saved and
                // not only held in memory.
                Properties.Settings.Default.Reload();
                Assert.Equal(15, Properties.Settings.Default.popupInterval);
            });
        }

        [Fact]
        public void popsLogUpOnTimerAndExitsFromTray()
        {
            Gui.run(() =>
            {
                Gui.freshData();
                LogIt main = LogIt.instance();
                Log log = Gui.field<Log>(main, "p_log");
                // A 200 ms popup fires well before the 1500 ms check.
                Gui.field<Timer>(main, "timerPopup").Interval = 200;
                bool popped = false;
                Timer later = new Timer();
                later.Interval = 1500;
                later.Tick += (s, e) =>
                {
                    later.Stop();
                    // Visibility is read before the exit click disposes the log.
                    popped = log.Visible;
                    Gui.field<MenuItem>(main, "mnuExit").PerformClick();
                };
                later.Start();

                // Run blocks until the main form closes, which happens through the exit click in
                // the later timer.
                Application.Run(main);

                Assert.True(popped);
                Assert.True(main.IsDisposed);
                Assert.True(log.IsDisposed);
            });
        }
    }
}
