using System;
using System.IO;
using System.Windows.Forms;

namespace LogIt
{
    /// <summary>
    /// Appends timestamped messages to logit_log.txt in the program's folder.
    /// </summary>
    public class Logger
    {
        private static Logger _inst = null;

        private Logger()
        {
        }

        public static Logger getInstance()
        {
            if (_inst == null)
            {
                _inst = new Logger();
            }
            return _inst;
        }

        /// <summary>
        /// A failure to write is ignored, so logging never stops the program.
        /// </summary>
        public void logMsg(string msg)
        {
            try
            {
                using (StreamWriter sw = File.AppendText(Application.StartupPath + "\\logit_log.txt"))
                {
                    sw.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg);
                }
            }
            catch { }
        }
    }
}
