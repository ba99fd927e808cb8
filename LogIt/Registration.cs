/*
 * Answers registration and trial questions through one lazily created instance. isRegistered,
 * getReference, getSerialKey and register forward to a SoftwareLock.SoftwareLock object set up in
 * the constructor. The remaining trial days are computed here from an activation code in the
 * machine-wide registry, read from both the native and the Wow6432Node views, and -1 means no
 * usable code.
 */
using System;
using System.Linq;
using SoftwareLock;
using Microsoft.Win32;

namespace LogIt
{
    public class Registration
    {
        private static Registration _instance;

        private SoftwareLock.SoftwareLock SL;

        private Registration() 
        {
            SL = new SoftwareLock.SoftwareLock();
            SL.AppName = "LogIt! Time Logger 3.0";
            SL.Password = "YOUR_SOFTWARELOCK_PASSWORD";
            SL.HashAlgorithm = SoftwareLock.SoftwareLock.HashAlgorithms.MD5;
            SL.ReferenceLength = 11;

            SL.RegistryBaseKey = "Sample Vendor\\LogIt! Time Logger";
            SL.RegistrySubKey = "SerialNo";

        }

        public static Registration instance()
        {
            if (_instance == null)
            {
                _instance = new Registration();
            }
            return _instance;
        }

        public bool isRegistered()
        {
            return SL.isRegistered;            
        }
        public string getReference()
        {
            return SL.Reference;
        }
        /// <summary>
        /// Return the days remaining on the act code, -1 if no act code is found.
        /// </summary>
        /// <returns></returns>
        public int getTrialDaysLeft()
        {
            // Reads the LTLReg value under both Licenses keys. With one code present its result is
            // returned, and with both the smaller result is returned, so a code that decodes to -1
            // wins over any non-negative result. Any exception gives -1.
            try
            {
                RegistryKey nonWow6432Key = null;
                RegistryKey Wow6432Key = null;
                string actCodeNonWow6432 = null;
                string actCodeWow6432 = null; 
                
                // OpenSubKey returns null for a missing key, and the null checks below handle
                // that.
                nonWow6432Key = Registry.LocalMachine.OpenSubKey("Software\\Licenses");
                Wow6432Key = Registry.LocalMachine.OpenSubKey("Software\\Wow6432Node\\Licenses");
                if (nonWow6432Key != null && nonWow6432Key.GetValue("LTLReg") != null)
                {
                    actCodeNonWow6432 = nonWow6432Key.GetValue("LTLReg").ToString();
                }
                if (Wow6432Key != null && Wow6432Key.GetValue("LTLReg") != null)
                {
                    actCodeWow6432 = Wow6432Key.GetValue("LTLReg").ToString();
                }       

                if (actCodeNonWow6432 == null && actCodeWow6432 == null )
                {
                    return (-1);
                }

                if (actCodeNonWow6432 != null && actCodeWow6432 == null)
                {
                    return decodeActCode(actCodeNonWow6432); ;
                }
                if (actCodeNonWow6432 == null && actCodeWow6432 != null)
                {
                    return decodeActCode(actCodeWow6432); ;
                }
                return Math.Min(decodeActCode(actCodeNonWow6432), decodeActCode(actCodeWow6432));
                
            }
            catch (Exception)
            {
                return -1;
            }    
        }

        /// <summary>
        /// Return -1 for bad code.
        /// </summary>
        /// <param name="actcode"></param>
        /// <returns></returns>
        private int decodeActCode(string actcode)
        {
            int ret = -1;
            try
            {
                // Only 17-character codes are read; any other length gives -1. Three hex
                // characters from index 2 fill the year position as days, four binary digits from
                // index 5 give the month, and five from index 9 give the day, parsed as
                // month/day/year. The result is 31 minus whole days since that date: 10 days later
                // gives 21, and 40 days later gives -9.
                if (actcode != null && actcode.Length == 17)
                {
                    int days = Convert.ToInt32(actcode.Substring(2, 3), 16);
                    int mo = Convert.ToInt32(actcode.Substring(5, 4), 2);
                    int day = Convert.ToInt32(actcode.Substring(9, 5), 2);
                    DateTime startDate = DateTime.Parse(mo + "/" + day + "/" + days);

                    TimeSpan daysDifference = DateTime.Now - startDate;

                    ret = 31 - daysDifference.Days;
                }
            }
            catch (Exception)
            {
                ret = -1;
            }
            
            return ret;
           
        }

        public string getSerialKey()
        {
            return SL.SerialKey;
        }

        public bool register(string serialKey)
        {
            return SL.Register(serialKey);
        }
        
    }
}
