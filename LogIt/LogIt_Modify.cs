/*
 * Loads one day's entries into a panel of ctlLogEntry rows and lets the user change them or add
 * new ones. On Save it rebuilds every row as a LogEntry, appends them to the other days' entries
 * and has DataProcessor rewrite the log from the combined set. The day comes from
 * DataProcessor.editDateTime, which must already be set when the form is constructed. The split
 * collection from getEditLogEntrySet is held until Save, and the total-hours label is recomputed
 * from the rows' hours text.
 */
using System;
using System.Windows.Forms;

namespace LogIt
{
    /// <summary>
    /// Edits the log entries of the day in DataProcessor.editDateTime. The other days' entries are
    /// kept aside and written back with the edited ones on Save.
    /// </summary>
    public class LogIt_Modify : Form, EntryForm
    {
        private Label lblDay;
        private Panel pnlEntries;
        private Label lblTotalHours;
        private Button btnAdd;
        private Button btnSave;
        private Button btnCancel;
        private LogIt p_mainForm;
        private DateTime p_day;
        /// <summary>
        /// Index 0 holds the entries of all other days and is the base written back on Save; index
        /// 1 holds the edited day's entries, which are loaded as rows.
        /// </summary>
        private LogEntryColl[] p_editSet;

        public LogIt_Modify(LogIt mainForm)
        {
            InitializeComponent();
            this.p_mainForm = mainForm;
            this.p_day = DataProcessor.getInstance().editDateTime;
            this.lblDay.Text = "Log entries for " + p_day.ToLongDateString();
            this.p_editSet = DataProcessor.getInstance().getEditLogEntrySet(p_day);
            foreach (LogEntry le in p_editSet[1])
            {
                ctlLogEntry row = addRow(le.TimeLogged);
                row.cboProject.Text = le.ProjectName;
                // This runs after the project text is set and before code and task are filled, so
                // those two are set against the chosen project.
                row.loadCodesAndTasks();
                row.cboProjCode.Text = le.ProjectCode;
                row.cboTasks.Text = le.Task;
                row.txtNote.Text = le.Annotation;
                row.txtHours.Text = le.Hours.ToString();
                row.cost = le.cost;
                row.cost_notes = le.cost_notes;
            }
            calcTotalHoursDisplayed();
        }

        private void InitializeComponent()
        {
            this.lblDay = new System.Windows.Forms.Label();
            this.pnlEntries = new System.Windows.Forms.Panel();
            this.lblTotalHours = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDay
            // 
            this.lblDay.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblDay.ForeColor = System.Drawing.Color.DarkGreen;
            this.lblDay.Location = new System.Drawing.Point(8, 8);
            this.lblDay.Name = "lblDay";
            this.lblDay.Size = new System.Drawing.Size(500, 20);
            // 
            // pnlEntries
            // 
            this.pnlEntries.AutoScroll = true;
            this.pnlEntries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlEntries.Location = new System.Drawing.Point(5, 35);
            this.pnlEntries.Name = "pnlEntries";
            this.pnlEntries.Size = new System.Drawing.Size(797, 250);
            this.pnlEntries.TabIndex = 0;
            // 
            // lblTotalHours
            // 
            this.lblTotalHours.Location = new System.Drawing.Point(560, 8);
            this.lblTotalHours.Name = "lblTotalHours";
            this.lblTotalHours.Size = new System.Drawing.Size(240, 20);
            this.lblTotalHours.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(8, 297);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(104, 30);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add Entry";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(698, 297);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(104, 30);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(588, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(104, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LogIt_Modify
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(814, 339);
            this.Controls.Add(this.lblDay);
            this.Controls.Add(this.lblTotalHours);
            this.Controls.Add(this.pnlEntries);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "LogIt_Modify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Modify Log Entries";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Adds a row stamped with the given time below the last row.
        /// </summary>
        private ctlLogEntry addRow(DateTime timeLogged)
        {
            ctlLogEntry row = new ctlLogEntry();
            int bottom = 0;
            foreach (Control item in this.pnlEntries.Controls)
            {
                bottom = Math.Max(bottom, item.Bottom);
            }
            // Rows stack 5 pixels apart: in an empty panel the first row starts at 5, and if the
            // lowest row ends at 60 the next starts at 65.
            row.Top = bottom + 5;
            // The time is kept in a fixed sortable format so that DateTime.Parse in btnSave_Click
            // reads it back to the second.
            row.txtDateTimeHidden.Text = timeLogged.ToString("yyyy-MM-dd HH:mm:ss");
            this.pnlEntries.Controls.Add(row);
            return row;
        }

        /// <summary>
        /// Hours that do not parse count as 0.
        /// </summary>
        public void calcTotalHoursDisplayed()
        {
            float total = 0f;
            // Every control in the panel is cast to ctlLogEntry, so the panel must hold only rows.
            foreach (ctlLogEntry row in this.pnlEntries.Controls)
            {
                try
                {
                    // Blank or non-numeric text throws and is skipped, so rows of "1.5", "" and
                    // "abc" total 1.50.
                    total += Convert.ToSingle(row.txtHours.Text);
                }
                catch (Exception) { }
            }
            this.lblTotalHours.Text = "Total Hours: " + total.ToString("n2");
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new row takes the edited day's date with the current clock time, so it stays
            // within that day.
            addRow(p_day.Date + DateTime.Now.TimeOfDay);
        }

        /// <summary>
        /// One row failing its checks stops the save before anything is written, as in Log. The
        /// rows join the other days' entries and the whole file is rewritten; a row of 0 hours is
        /// not written.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Edited rows are appended straight into the other days' collection, so the file is
            // rewritten from both together.
            LogEntryColl lec = p_editSet[0];
            foreach (ctlLogEntry row in this.pnlEntries.Controls)
            {
                // This short-circuits: Validate runs only after checkRequired passes for that row.
                if (!row.checkRequired() || !row.Validate())
                {
                    return;
                }
            }
            foreach (ctlLogEntry row in this.pnlEntries.Controls)
            {
                LogEntry le = new LogEntry();
                le.ProjectName = row.cboProject.Text;
                le.ProjectCode = row.cboProjCode.Text;
                // An empty task is saved as "_Default".
                if (row.cboTasks.Text == null || row.cboTasks.Text.Length == 0)
                {
                    le.Task = "_Default";
                }
                else
                {
                    le.Task = row.cboTasks.Text;
                }
                le.Annotation = row.txtNote.Text;
                le.TimeLogged = DateTime.Parse(row.txtDateTimeHidden.Text);
                le.Hours = Convert.ToSingle(row.txtHours.Text);
                le.cost = row.cost;
                le.cost_notes = row.cost_notes;
                lec.Add(le);
            }
            // The form closes only after the write call returns.
            DataProcessor.getInstance().writeLogEntriesToFile(lec, true, p_mainForm);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
