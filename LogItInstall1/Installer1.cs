/*
 * Runs a custom install step that stores the install time in a machine-wide registry value and
 * reports the outcome to a text file. Install runs the base installer first. Then, only when the
 * value is absent under HKLM, it writes the current local time as a compact string. Outcome
 * messages from both the success and error paths collect in one StringBuilder, which the finally
 * block writes to disk whether or not the registry step threw.
 */
using System;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Principal;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using Microsoft.Win32;

namespace LogItInstall1
{
    [RunInstaller(true)]
    public partial class Installer1 : Installer
    {
        public Installer1()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            StringBuilder textFileStringBuilder = new StringBuilder();
            try
            {

                string localAppPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                try
                {
                    textFileStringBuilder.AppendLine("Environment.SpecialFolder.LocalApplicationData = " + localAppPath);
                }
                catch { }

                string companyRegKey = "Software\\Licenses";
                string productRegKeyValue = "LTLReg";
                DateTime TimeNow = DateTime.Now;
                // Hour and minute become lowercase hex padded to 2 and 3 characters, month and day
                // become binary padded to 4 and 5, and a four-digit year gives three hex digits.
                // For example, hour 14 gives 0e, minute 5 gives 005, month 3 gives 0011 and day 9
                // gives 01001.
                var hour = string.Format("{0:x}", TimeNow.Hour).PadLeft(2, '0');
                var year = string.Format("{0:x}", TimeNow.Year).PadLeft(3, '0');
                var month = Convert.ToString(TimeNow.Month, 2).PadLeft(4, '0');
                var day = Convert.ToString(TimeNow.Day, 2).PadLeft(5, '0');
                var minute = string.Format("{0:x}", TimeNow.Minute).PadLeft(3, '0');
                object productRegKeyExistingValue = null;

                RegistryKey localMachineLicensesKey = Registry.LocalMachine.OpenSubKey(companyRegKey);
                if (localMachineLicensesKey != null)
                {
                    productRegKeyExistingValue = localMachineLicensesKey.GetValue(productRegKeyValue);
                }
                // An existing value is left untouched, so a reinstall keeps the first recorded
                // time; a missing key also leads here.
                if (productRegKeyExistingValue == null)
                {
                    RegistryKey localMachineLicensesKeySubKey = Registry.LocalMachine.CreateSubKey(companyRegKey);//If the subKey exists already, it is opened for Write operations.
                    localMachineLicensesKeySubKey.SetValue(productRegKeyValue, hour + year + month + day + minute);

                }
                try
                {
                    textFileStringBuilder.AppendLine("LogIt! Time Logger post install action succeeded.");
                }
                catch { }
            }
            catch (Exception e)
            {
                try
                {
                    string errorMessageText = "Error installing LogIt! Time Logger. Post install action failed." + "\n" + e.Message;
                    textFileStringBuilder.AppendLine(errorMessageText);
                }
                catch { }
            }
            finally
            {
                // Write and close the text file that StringBuilder has been building.
                try
                {
                    string textFilePathAndFileName = @"C:\logitinstall.txt";
                    try
                    {
                        File.Delete(textFilePathAndFileName);
                    }
                    catch { }

                    // If the delete succeeded, append mode starts an empty file; any failure while
                    // writing the log is swallowed so it cannot fail the install.
                    StreamWriter logFileStreamWriter = new StreamWriter(textFilePathAndFileName, true);

                    logFileStreamWriter.WriteLine(textFileStringBuilder.ToString());
                    logFileStreamWriter.Close();
                }
                catch { }
            }
        }
    }
}
