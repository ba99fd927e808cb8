using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LogIt
{
    /// <summary>
    /// The program's main form. It stays out of sight, keeps the tray icon and the one Log window,
    /// and pops that window up every WindowInterval minutes.
    /// </summary>
    public class LogIt : Form
    {
        private static LogIt _inst = null;

        private System.ComponentModel.IContainer components;
        private NotifyIcon notifyIcon1;
        private ContextMenu contextMenu1;
        private MenuItem mnuLogTime;
        private MenuItem mnuExit;
        private Timer timerPopup;
        private Log p_log;

        public bool isSystemShuttingDown = false;
        public bool didUserCloseApp = false;

        /// <summary>
        /// An unregistered copy shows About first; About closes the main form when the trial has
        /// run out, and then the program ends here.
        /// </summary>
        [STAThread]
        static void Main()
        {
            LogIt mainForm = instance();
            if (!Registration.instance().isRegistered())
            {
                new About(mainForm).ShowDialog();
            }
            if (mainForm.IsDisposed)
            {
                return;
            }
            mainForm.showLog();
            Application.Run(mainForm);
        }

        public static LogIt instance()
        {
            if (_inst == null || _inst.IsDisposed)
            {
                _inst = new LogIt();
            }
            return _inst;
        }

        private LogIt()
        {
            SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
            InitializeComponent();
            p_log = new Log(this);
            notifyIcon1.Icon = p_log.Icon;
            notifyIcon1.Visible = true;
            setInterval(Config.instance().WindowInterval);
        }

        /// <summary>
        /// The tray icon is disposed by name as well, since Mono's NotifyIcon does not join the
        /// container it is given.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                notifyIcon1.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.mnuLogTime = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
            this.timerPopup = new System.Windows.Forms.Timer(this.components);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenu = this.contextMenu1;
            this.notifyIcon1.Text = "LogIt! Time Logger";
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.mnuLogTime_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuLogTime,
            this.mnuExit});
            // 
            // mnuLogTime
            // 
            this.mnuLogTime.DefaultItem = true;
            this.mnuLogTime.Index = 0;
            this.mnuLogTime.Text = "Log Time";
            this.mnuLogTime.Click += new System.EventHandler(this.mnuLogTime_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Index = 1;
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // timerPopup
            // 
            this.timerPopup.Tick += new System.EventHandler(this.timerPopup_Tick);
            // 
            // LogIt
            // 
            this.ClientSize = new System.Drawing.Size(1, 1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LogIt";
            this.ShowInTaskbar = false;
            this.Text = "LogIt! Time Logger";
            this.Load += new System.EventHandler(this.LogIt_Load);
        }

        /// <summary>
        /// The form only carries the tray icon and the timer, so it hides as soon as it is shown.
        /// </summary>
        private void LogIt_Load(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(Hide));
        }

        /// <summary>
        /// Restarts the pop-up timer with the given number of minutes.
        /// </summary>
        public void setInterval(int minutes)
        {
            timerPopup.Stop();
            timerPopup.Interval = minutes * 60000;
            timerPopup.Start();
        }

        /// <summary>
        /// Shows the Log window and starts its timer, so an untouched window closes itself.
        /// </summary>
        public void showLog()
        {
            p_log.Show();
            p_log.Activate();
            p_log.startWindowUpTimer();
        }

        private void timerPopup_Tick(object sender, EventArgs e)
        {
            showLog();
        }

        private void mnuLogTime_Click(object sender, EventArgs e)
        {
            showLog();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            didUserCloseApp = true;
            p_log.Close();
            Close();
        }

        private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            isSystemShuttingDown = true;
        }
    }
}
