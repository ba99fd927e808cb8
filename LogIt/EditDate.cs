/*
 * Lets the user pick one day and opens LogIt_Modify for it, handing the day over through the
 * DataProcessor singleton rather than the constructor.
 */
using System;
using System.Windows.Forms;

namespace LogIt
{
    /// <summary>
    /// Chooses the day whose log entries are to be modified.
    /// </summary>
    public class EditDate : Form
    {
        private Label lblEditDate;
        private MonthCalendar calEdit;
        private Button btnEdit;
        private Button btnCancel;
        private LogIt p_mainForm;

        public EditDate(LogIt mainForm)
        {
            InitializeComponent();
            this.p_mainForm = mainForm;
        }

        private void InitializeComponent()
        {
            this.lblEditDate = new System.Windows.Forms.Label();
            this.calEdit = new System.Windows.Forms.MonthCalendar();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblEditDate
            // 
            this.lblEditDate.AutoSize = true;
            this.lblEditDate.Location = new System.Drawing.Point(12, 9);
            this.lblEditDate.Name = "lblEditDate";
            this.lblEditDate.Text = "Choose the day whose entries you want to modify.";
            // 
            // calEdit
            // 
            this.calEdit.Location = new System.Drawing.Point(12, 30);
            this.calEdit.MaxSelectionCount = 1;
            this.calEdit.Name = "calEdit";
            this.calEdit.TabIndex = 0;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(213, 200);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(12, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // EditDate
            // 
            this.AcceptButton = this.btnEdit;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 235);
            this.Controls.Add(this.lblEditDate);
            this.Controls.Add(this.calEdit);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditDate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Modify Log Entries";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // This must be set before LogIt_Modify is constructed, since its constructor reads
            // editDateTime; with MaxSelectionCount at 1, SelectionStart is the chosen day.
            DataProcessor.getInstance().editDateTime = this.calEdit.SelectionStart;
            Form modify = new LogIt_Modify(p_mainForm);
            modify.TopMost = true;
            modify.Show();
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
