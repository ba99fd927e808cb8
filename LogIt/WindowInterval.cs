/*
 * Shows the current pop-up interval from Config and, on OK, stores a new one there when the text
 * is a positive whole number of minutes.
 */
using System;
using System.Windows.Forms;

namespace LogIt
{
    /// <summary>
    /// Asks for the minutes between two pop-ups of the Log window.
    /// </summary>
    public class WindowInterval : Form
    {
        private Label lblInterval;
        private TextBox txtInterval;
        private Button btnOK;
        private Button btnCancel;

        public WindowInterval()
        {
            InitializeComponent();
            this.txtInterval.Text = Config.instance().WindowInterval.ToString();
        }

        private void InitializeComponent()
        {
            this.lblInterval = new System.Windows.Forms.Label();
            this.txtInterval = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInterval
            // 
            this.lblInterval.AutoSize = true;
            this.lblInterval.Location = new System.Drawing.Point(12, 15);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Text = "Show the Log window every (minutes):";
            // 
            // txtInterval
            // 
            this.txtInterval.Location = new System.Drawing.Point(240, 12);
            this.txtInterval.Name = "txtInterval";
            this.txtInterval.Size = new System.Drawing.Size(60, 20);
            this.txtInterval.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(144, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(225, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // WindowInterval
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(312, 80);
            this.Controls.Add(this.lblInterval);
            this.Controls.Add(this.txtInterval);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WindowInterval";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Interval";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only a whole number of minutes above 0 is taken; Config saves it and re-times the main
        /// form.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int minutes;
            // The text is trimmed first, so " 30 " is taken, while "0", "-5", "1.5" and "abc" all
            // show the message and keep the dialog open.
            if (!int.TryParse(this.txtInterval.Text.Trim(), out minutes) || minutes <= 0)
            {
                MessageBox.Show("The interval must be a whole number of minutes above 0.", "Set Interval");
                return;
            }
            Config.instance().WindowInterval = minutes;
            this.Close();
        }
    }
}
