/*
 * Fills the project list from all logged entries. Create Report builds a ReportItemColl for the
 * chosen dates, project and cost setting, then shows its rows in the list view. It also opens a
 * ReportHTML over the same collection.
 */
using System;
using System.Windows.Forms;

namespace LogIt
{
    /// <summary>
    /// Chooses the dates, the project and whether costs show, then lists the report rows and opens
    /// the HTML report.
    /// </summary>
    public class ReportDates : Form
    {
        private Label lblStart;
        private DateTimePicker dtpStart;
        private Label lblEnd;
        private DateTimePicker dtpEnd;
        private Label lblProject;
        private ComboBox cboProject;
        private CheckBox chkCosts;
        private Button btnCreate;
        private Button btnClose;
        private ListView lvReport;

        public ReportDates()
        {
            InitializeComponent();
            // A name beginning with "..." makes ReportItemColl take every project.
            this.cboProject.Items.Add("...All Projects");
            foreach (Project p in DataProcessor.getProjColl(DataProcessor.getInstance().getAllLogEntries()))
            {
                this.cboProject.Items.Add(p.Name);
            }
            // The list is a DropDownList, so the text passed to ReportItemColl is always one of
            // the listed names, "...All Projects" by default.
            this.cboProject.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.lblStart = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblEnd = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.lblProject = new System.Windows.Forms.Label();
            this.cboProject = new System.Windows.Forms.ComboBox();
            this.chkCosts = new System.Windows.Forms.CheckBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lvReport = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(12, 15);
            this.lblStart.Name = "lblStart";
            this.lblStart.Text = "Start Date";
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(80, 12);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(110, 20);
            this.dtpStart.TabIndex = 0;
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(210, 15);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Text = "End Date";
            // 
            // dtpEnd
            // 
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(275, 12);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(110, 20);
            this.dtpEnd.TabIndex = 1;
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Location = new System.Drawing.Point(12, 45);
            this.lblProject.Name = "lblProject";
            this.lblProject.Text = "Project";
            // 
            // cboProject
            // 
            this.cboProject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProject.Location = new System.Drawing.Point(80, 42);
            this.cboProject.Name = "cboProject";
            this.cboProject.Size = new System.Drawing.Size(305, 21);
            this.cboProject.TabIndex = 2;
            // 
            // chkCosts
            // 
            this.chkCosts.AutoSize = true;
            this.chkCosts.Location = new System.Drawing.Point(405, 44);
            this.chkCosts.Name = "chkCosts";
            this.chkCosts.TabIndex = 3;
            this.chkCosts.Text = "Show associated costs";
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(560, 10);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(100, 23);
            this.btnCreate.TabIndex = 4;
            this.btnCreate.Text = "Create Report";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(560, 40);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lvReport
            // 
            this.lvReport.Columns.Add("Date", 80);
            this.lvReport.Columns.Add("Project/Customer", 130);
            this.lvReport.Columns.Add("Code", 90);
            this.lvReport.Columns.Add("Task", 90);
            this.lvReport.Columns.Add("Notes", 200);
            this.lvReport.Columns.Add("Hours", 50, System.Windows.Forms.HorizontalAlignment.Right);
            this.lvReport.FullRowSelect = true;
            this.lvReport.Location = new System.Drawing.Point(12, 75);
            this.lvReport.Name = "lvReport";
            this.lvReport.Size = new System.Drawing.Size(648, 280);
            this.lvReport.TabIndex = 6;
            this.lvReport.View = System.Windows.Forms.View.Details;
            // 
            // ReportDates
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(672, 367);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.dtpEnd);
            this.Controls.Add(this.lblProject);
            this.Controls.Add(this.cboProject);
            this.Controls.Add(this.chkCosts);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lvReport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportDates";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Dates";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            ReportItemColl ric = new ReportItemColl(this.dtpStart.Value, this.dtpEnd.Value, this.chkCosts.Checked, this.cboProject.Text);
            // The list is cleared first so that repeated clicks replace the rows instead of adding
            // to them.
            this.lvReport.Items.Clear();
            foreach (ReportItem ri in ric)
            {
                ListViewReportItem lvri = new ListViewReportItem(ri);
                // The six values follow the column order set in InitializeComponent: date,
                // project, code, task, notes, hours.
                this.lvReport.Items.Add(new ListViewItem(new string[] {
                    lvri.Column1Value, lvri.Column2Value, lvri.Column3Value,
                    lvri.Column4Value, lvri.Column5Value, lvri.Column6Value }));
            }
            // A new ReportHTML opens on every click.
            new ReportHTML(ric).Show();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
