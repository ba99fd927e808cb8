/*
 * Shows fixed help text in a read-only scrolling box; Close, or Escape through CancelButton,
 * closes the window.
 */
using System;
using System.Windows.Forms;

namespace LogIt
{
    /// <summary>
    /// How to log time and what each menu of the Log window does.
    /// </summary>
    public class Help : Form
    {
        private TextBox txtHelp;
        private Button btnClose;

        public Help()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtHelp = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtHelp
            // 
            this.txtHelp.Location = new System.Drawing.Point(12, 12);
            this.txtHelp.Multiline = true;
            this.txtHelp.Name = "txtHelp";
            this.txtHelp.ReadOnly = true;
            this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHelp.Size = new System.Drawing.Size(460, 300);
            this.txtHelp.TabStop = false;
            this.txtHelp.Text = "LOGGING TIME\r\n"
                + "LogIt! pops up its Log window at the interval you set. On each row, choose or type the "
                + "Project / Customer, the Code and the Task, type a note on the work done and the time it took.\r\n"
                + "Time may be entered in hours and minutes as H:MM (1:15), as :MM for minutes only (:15), "
                + "or in decimal hours (1.25). H:MM entries are converted to decimal hours before saving.\r\n"
                + "The $ button on a row records an associated cost and a note on it.\r\n"
                + "Add Blank Entry adds a row. \"Log These Entries\" saves every row with hours; project, code "
                + "and note must not be blank. The rows stay for next time with their hours cleared.\r\n"
                + "\"Ask Me Later\" hides the window without saving; it comes back at the next interval.\r\n"
                + "\r\n"
                + "MENUS\r\n"
                + "Reports: a report of the hours, and optionally the costs, logged between two dates.\r\n"
                + "Export Log Entries: writes the entries between two dates to a CSV file.\r\n"
                + "Modify Log Entries: change or delete the entries of one day.\r\n"
                + "Help: this window.\r\n"
                + "About: version, support and registration.\r\n"
                + "Set Interval: the minutes between two pop-ups of the Log window.\r\n"
                + "\r\n"
                + "The tray icon's menu shows the Log window (Log Time) or ends LogIt! (Exit).";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(397, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // Help
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 357);
            this.Controls.Add(this.txtHelp);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Help";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LogIt! Help";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
