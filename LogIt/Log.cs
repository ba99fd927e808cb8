/*
 * A top-most form where the user splits the hours since their last logged entry across ctlLogEntry
 * rows stacked in pnlEntries, then saves them through DataProcessor. A one-second timer calls
 * calcElapsed, which shows the elapsed hours and then has calcRemaining subtract the hours typed
 * into the rows. Saving checks every row and builds a LogEntryColl from rows with positive hours.
 * repopulateForm then writes that collection, re-adds the kept rows with each one's share of the
 * saved total, and restores their selections with the hours cleared. On the next activation those
 * shares times the elapsed hours prefill the empty hour boxes, and closing only hides the form
 * until the main form reports a shutdown or a user exit.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace LogIt
{
	/// <summary>
	/// Rows are told apart from other children of pnlEntries, such as lblHelp, by an exact type
	/// match against ctlLogEntry, so a subclass of ctlLogEntry would be ignored everywhere.
	/// </summary>
	public class Log : System.Windows.Forms.Form
	{
		#region Fields.. 8/22.2003
		private System.Windows.Forms.MainMenu mainMenu;

		private System.Windows.Forms.MenuItem menuItemAbout;
		private System.Windows.Forms.Label lblWhat;
		private System.Windows.Forms.Label lblTimeSinceLast;
		private System.Windows.Forms.Label lblTimeUnaccounted;
		private System.Windows.Forms.Label lblTimeSinceValue;
		private System.Windows.Forms.Label lblTimeUnaccountedValue;
		private System.Windows.Forms.Panel pnlLogs;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnLater;
		private System.Windows.Forms.MenuItem menuItemReports;
		private System.Windows.Forms.Label lblProject;
		private System.Windows.Forms.Label lblProjCode;
		private System.Windows.Forms.Label lblNotes;
		private System.Windows.Forms.Label lblHrs;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Panel pnlEntries;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timerUpdate;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label labelDesc;
		/// <summary>
		/// Created in the constructor only so GetType can be compared before any row exists; it is
		/// never added to the panel. calcRemaining and repopulateForm reuse it as a loop variable,
		/// so afterwards it refers to the last row they visited.
		/// </summary>
		private ctlLogEntry p_ctlLogEntry;
		private System.Windows.Forms.MenuItem menuItemModify;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.Timer timerWindowTime;
		private System.Windows.Forms.MenuItem menuItemExport;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Supplies the isSystemShuttingDown and didUserCloseApp flags read in Log_Closing, and is
		/// passed on to EditDate.
		/// </summary>
		private LogIt p_mainForm;

		private System.Windows.Forms.Label lblTask;
		private System.Windows.Forms.Label lblHelp;
		private System.Windows.Forms.MenuItem mnuSetInterval;
		#endregion

		#region Constructor 8/22/2003
		public Log(LogIt mainForm)
		{
			// The static SystemEvents event keeps a reference to this form until the handler is
			// removed, and its handler tears the form down through ShutLogFormDown.
			Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler(this.SystemEvents_SessionEnding);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Text = Config.instance().programName;
			p_ctlLogEntry = new ctlLogEntry();

			this.p_mainForm = mainForm;

			// Shown in lblHelp only while the mouse is over pictureBox1, through showHelp and
			// hideHelp.
			this.lblHelp.Text = "Enter the time that you have worked on each task here. ";
			this.lblHelp.Text += "You may enter time in hours and minutes by using HH:MM format (1:15). ";
			this.lblHelp.Text += "Or, you may enter hours in decimal format (1.25). ";
			this.lblHelp.Text += "To enter minutes only in the HH:MM format, use the format :MM (e.g. - :15). ";
			this.lblHelp.Text += "All HH:MM entries will be converted to decimal format before saving.";
		}
		#endregion

		#region InitializeComponent() 8/22/2003
		/// <summary>
		/// timerUpdate starts enabled at 1000 ms. timerWindowTime is set to 290000 ms (4 min 50 s)
		/// but stays off until startWindowUpTimer enables it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Log));
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemReports = new System.Windows.Forms.MenuItem();
			this.menuItemExport = new System.Windows.Forms.MenuItem();
			this.menuItemModify = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.mnuSetInterval = new System.Windows.Forms.MenuItem();
			this.lblWhat = new System.Windows.Forms.Label();
			this.lblTimeSinceLast = new System.Windows.Forms.Label();
			this.lblTimeUnaccounted = new System.Windows.Forms.Label();
			this.lblTimeSinceValue = new System.Windows.Forms.Label();
			this.lblTimeUnaccountedValue = new System.Windows.Forms.Label();
			this.pnlLogs = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.lblHrs = new System.Windows.Forms.Label();
			this.lblProjCode = new System.Windows.Forms.Label();
			this.lblProject = new System.Windows.Forms.Label();
			this.lblTask = new System.Windows.Forms.Label();
			this.lblNotes = new System.Windows.Forms.Label();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnLater = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.pnlEntries = new System.Windows.Forms.Panel();
			this.lblHelp = new System.Windows.Forms.Label();
			this.timerUpdate = new System.Windows.Forms.Timer(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.labelDesc = new System.Windows.Forms.Label();
			this.timerWindowTime = new System.Windows.Forms.Timer(this.components);
			this.pnlLogs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.pnlEntries.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItemReports,
																					 this.menuItemExport,
																					 this.menuItemModify,
																					 this.menuItemHelp,
																					 this.menuItemAbout,
																					 this.mnuSetInterval});
			// 
			// menuItemReports
			// 
			this.menuItemReports.DefaultItem = true;
			this.menuItemReports.Index = 0;
			this.menuItemReports.Text = "Reports";
			this.menuItemReports.Click += new System.EventHandler(this.menuItemReports_Click);
			// 
			// menuItemExport
			// 
			this.menuItemExport.Index = 1;
			this.menuItemExport.Text = "Export Log Entries";
			this.menuItemExport.Click += new System.EventHandler(this.menuItemExport_Click);
			// 
			// menuItemModify
			// 
			this.menuItemModify.Index = 2;
			this.menuItemModify.Text = "Modify Log Entries";
			this.menuItemModify.Click += new System.EventHandler(this.menuItemModify_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.Text = "Help";
			this.menuItemHelp.Click += new System.EventHandler(this.menuItemHelp_Click);
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 4;
			this.menuItemAbout.Text = "About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// mnuSetInterval
			// 
			this.mnuSetInterval.Index = 5;
			this.mnuSetInterval.Text = "Set Interval";
			this.mnuSetInterval.Click += new System.EventHandler(this.mnuSetInterval_Click);
			// 
			// lblWhat
			// 
			this.lblWhat.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWhat.ForeColor = System.Drawing.Color.DarkGreen;
			this.lblWhat.Location = new System.Drawing.Point(8, 8);
			this.lblWhat.Name = "lblWhat";
			this.lblWhat.Size = new System.Drawing.Size(264, 24);
			this.lblWhat.TabIndex = 0;
			this.lblWhat.Text = "What have you been up to? - LogIt !";
			// 
			// lblTimeSinceLast
			// 
			this.lblTimeSinceLast.Location = new System.Drawing.Point(256, 8);
			this.lblTimeSinceLast.Name = "lblTimeSinceLast";
			this.lblTimeSinceLast.Size = new System.Drawing.Size(168, 16);
			this.lblTimeSinceLast.TabIndex = 1;
			this.lblTimeSinceLast.Text = "Hours Since Last Log Entry:";
			this.lblTimeSinceLast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.lblTimeSinceLast, "The hours that have passed since your last logged entry\nwill show here.  If you ha" +
				"ve not logged any time \nsince starting LogIt! this session, N/A will appear.  ");
			// 
			// lblTimeUnaccounted
			// 
			this.lblTimeUnaccounted.Location = new System.Drawing.Point(280, 29);
			this.lblTimeUnaccounted.Name = "lblTimeUnaccounted";
			this.lblTimeUnaccounted.Size = new System.Drawing.Size(144, 16);
			this.lblTimeUnaccounted.TabIndex = 3;
			this.lblTimeUnaccounted.Text = "Hours Unaccounted For:";
			this.lblTimeUnaccounted.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.lblTimeUnaccounted, "The unaccounted for time since last log entry \nwill show here.  This will update a" +
				"s you type in hours \nin the spaces below.  ");
			// 
			// lblTimeSinceValue
			// 
			this.lblTimeSinceValue.AutoSize = true;
			this.lblTimeSinceValue.BackColor = System.Drawing.Color.LightCyan;
			this.lblTimeSinceValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTimeSinceValue.Location = new System.Drawing.Point(440, 8);
			this.lblTimeSinceValue.Name = "lblTimeSinceValue";
			this.lblTimeSinceValue.Size = new System.Drawing.Size(2, 15);
			this.lblTimeSinceValue.TabIndex = 2;
			this.lblTimeSinceValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.lblTimeSinceValue, "The hours that have passed since your last logged entry\nwill show here.  If you ha" +
				"ve not logged any time \nsince starting LogIt! this session, N/A will appear.  ");
			// 
			// lblTimeUnaccountedValue
			// 
			this.lblTimeUnaccountedValue.AutoSize = true;
			this.lblTimeUnaccountedValue.BackColor = System.Drawing.Color.LemonChiffon;
			this.lblTimeUnaccountedValue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblTimeUnaccountedValue.Location = new System.Drawing.Point(440, 29);
			this.lblTimeUnaccountedValue.Name = "lblTimeUnaccountedValue";
			this.lblTimeUnaccountedValue.Size = new System.Drawing.Size(2, 15);
			this.lblTimeUnaccountedValue.TabIndex = 4;
			this.lblTimeUnaccountedValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolTip1.SetToolTip(this.lblTimeUnaccountedValue, "The unaccounted for time since last log entry \nwill show here.  This will update a" +
				"s you type in hours \nin the space below.  ");
			// 
			// pnlLogs
			// 
			this.pnlLogs.Controls.Add(this.pictureBox1);
			this.pnlLogs.Controls.Add(this.lblHrs);
			this.pnlLogs.Controls.Add(this.lblProjCode);
			this.pnlLogs.Controls.Add(this.lblProject);
			this.pnlLogs.Controls.Add(this.lblTask);
			this.pnlLogs.Controls.Add(this.lblNotes);
			this.pnlLogs.Location = new System.Drawing.Point(5, 50);
			this.pnlLogs.Name = "pnlLogs";
			this.pnlLogs.Size = new System.Drawing.Size(797, 22);
			this.pnlLogs.TabIndex = 5;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(732, 1);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(29, 21);
			this.pictureBox1.TabIndex = 4;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseLeave += new System.EventHandler(this.hideHelp);
			this.pictureBox1.MouseEnter += new System.EventHandler(this.showHelp);
			// 
			// lblHrs
			// 
			this.lblHrs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblHrs.Location = new System.Drawing.Point(678, 5);
			this.lblHrs.Name = "lblHrs";
			this.lblHrs.Size = new System.Drawing.Size(57, 15);
			this.lblHrs.TabIndex = 2;
			this.lblHrs.Text = "Duration";
			// 
			// lblProjCode
			// 
			this.lblProjCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProjCode.Location = new System.Drawing.Point(221, 4);
			this.lblProjCode.Name = "lblProjCode";
			this.lblProjCode.Size = new System.Drawing.Size(88, 16);
			this.lblProjCode.TabIndex = 0;
			this.lblProjCode.Text = "Code";
			// 
			// lblProject
			// 
			this.lblProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProject.Location = new System.Drawing.Point(5, 5);
			this.lblProject.Name = "lblProject";
			this.lblProject.Size = new System.Drawing.Size(147, 16);
			this.lblProject.TabIndex = 3;
			this.lblProject.Text = "Project / Customer";
			// 
			// lblTask
			// 
			this.lblTask.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTask.Location = new System.Drawing.Point(358, 4);
			this.lblTask.Name = "lblTask";
			this.lblTask.Size = new System.Drawing.Size(79, 16);
			this.lblTask.TabIndex = 12;
			this.lblTask.Text = "Task";
			// 
			// lblNotes
			// 
			this.lblNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNotes.Location = new System.Drawing.Point(488, 4);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.Size = new System.Drawing.Size(79, 16);
			this.lblNotes.TabIndex = 1;
			this.lblNotes.Text = "Annotation";
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.SystemColors.Control;
			this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSave.Location = new System.Drawing.Point(698, 303);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(104, 40);
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "Log These Entries";
			this.btnSave.UseVisualStyleBackColor = false;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnLater
			// 
			this.btnLater.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnLater.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnLater.Location = new System.Drawing.Point(128, 304);
			this.btnLater.Name = "btnLater";
			this.btnLater.Size = new System.Drawing.Size(104, 40);
			this.btnLater.TabIndex = 8;
			this.btnLater.Text = "Ask Me Later";
			this.btnLater.Click += new System.EventHandler(this.btnLater_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(8, 304);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(104, 40);
			this.btnAdd.TabIndex = 7;
			this.btnAdd.Text = "Add Blank Entry";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// pnlEntries
			// 
			this.pnlEntries.AutoScroll = true;
			this.pnlEntries.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlEntries.Controls.Add(this.lblHelp);
			this.pnlEntries.Location = new System.Drawing.Point(5, 77);
			this.pnlEntries.Name = "pnlEntries";
			this.pnlEntries.Size = new System.Drawing.Size(797, 211);
			this.pnlEntries.TabIndex = 6;
			// 
			// lblHelp
			// 
			this.lblHelp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.lblHelp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblHelp.Location = new System.Drawing.Point(516, 9);
			this.lblHelp.Name = "lblHelp";
			this.lblHelp.Padding = new System.Windows.Forms.Padding(4);
			this.lblHelp.Size = new System.Drawing.Size(244, 118);
			this.lblHelp.TabIndex = 14;
			this.lblHelp.Text = "Display";
			this.lblHelp.Visible = false;
			// 
			// timerUpdate
			// 
			this.timerUpdate.Enabled = true;
			this.timerUpdate.Interval = 1000;
			this.timerUpdate.Tick += new System.EventHandler(this.timerUpdate_Tick);
			// 
			// labelDesc
			// 
			this.labelDesc.BackColor = System.Drawing.SystemColors.Control;
			this.labelDesc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelDesc.ForeColor = System.Drawing.Color.MidnightBlue;
			this.labelDesc.Location = new System.Drawing.Point(248, 296);
			this.labelDesc.Name = "labelDesc";
			this.labelDesc.Size = new System.Drawing.Size(444, 55);
			this.labelDesc.TabIndex = 9;
			this.labelDesc.Text = resources.GetString("labelDesc.Text");
			this.labelDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// timerWindowTime
			// 
			this.timerWindowTime.Interval = 290000;
			this.timerWindowTime.Tick += new System.EventHandler(this.timerWindowTime_Tick);
			// 
			// Log
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(814, 360);
			this.Controls.Add(this.labelDesc);
			this.Controls.Add(this.pnlEntries);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnLater);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lblTimeUnaccountedValue);
			this.Controls.Add(this.lblTimeSinceValue);
			this.Controls.Add(this.lblTimeUnaccounted);
			this.Controls.Add(this.lblTimeSinceLast);
			this.Controls.Add(this.lblWhat);
			this.Controls.Add(this.pnlLogs);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.MinimizeBox = false;
			this.Name = "Log";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LogIt! Time Logger";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Log_Load);
			this.Activated += new System.EventHandler(this.checkOnActivate);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Log_MouseDown);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Log_Closing);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Log_KeyPress);
			this.pnlLogs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.pnlEntries.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region menuItemAbout_Click() 8/22/2003
		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			// Shown modeless with a null argument and no reference kept, so the form is not
			// disposed here.
			System.Windows.Forms.Form aboutForm = new About(null);
			aboutForm.Visible = true;
			aboutForm.TopMost = true;
			
		}
		#endregion

		#region Log_Closing() 8/22/2003
		private void Log_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling the close and hiding keeps the form and its rows alive for the next
			// prompt. Only a shutdown or an explicit user exit lets the close go ahead and dispose
			// the timers.
			if ((p_mainForm.isSystemShuttingDown == false) && (p_mainForm.didUserCloseApp == false ))
			{
				e.Cancel = true;
				this.Hide();
			} else {
				e.Cancel = false;
				ShutLogFormDown();
			}
		}
		#endregion

		#region timerWindowTime_Tick()
		/// <summary>
		/// After the window has not been touched for a while, close it.
		/// </summary>

		private void timerWindowTime_Tick(object sender, System.EventArgs e)
		{
			// The timer is stopped first so it cannot tick again. Close then goes through
			// Log_Closing, which normally just hides the form.
			this.stopWindowUpTimer();
			this.Close();
		}
		#endregion

		#region Log_load() 8/22/2003
		private void Log_Load(object sender, System.EventArgs e)
		{
			MinimizeBox = false;
		}
		#endregion

		#region btnAdd_Click() - adds a log entry to the pnlEntries panel
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			ctlLogEntry le = new ctlLogEntry();
			int bottom = 0;

			// bottom ends up as the Bottom of the last row in collection order, which is the
			// lowest row because rows are always added top to bottom. For example, with rows
			// ending at 30 and 65 the new row gets Top 70.
			foreach(Control item in this.pnlEntries.Controls)
			{
				if (typeof(ctlLogEntry) == item.GetType())
				{
					bottom = item.Bottom;
				}
			}

			le.Top = bottom + 5;
			pnlEntries.Controls.Add(le);
		}
		#endregion

		#region calcElapsed() - update time since last entered

		public void calcElapsed()
		{
			if (DataProcessor.loggedOnce)
			{
				TimeSpan elapsedTime; 
				float elapsedHours; 
				decimal minutes; 
				
				// Seconds are dropped and minutes are rounded to a tenth of an hour. For example,
				// 1 day 2 h 40 min gives 24 + 2 + Round(0.667, 1) = 26.7, displayed as "26.70".
				elapsedTime = DateTime.Now - DataProcessor.lastEntryTime; 
				elapsedHours = elapsedTime.Days * 24; 
				elapsedHours = elapsedHours + Convert.ToSingle(elapsedTime.Hours); 
				minutes = Convert.ToDecimal(elapsedTime.Minutes)/Convert.ToDecimal(60); 
				elapsedHours = elapsedHours + Convert.ToSingle(System.Math.Round(Convert.ToSingle(minutes),1)); 
				
				lblTimeSinceValue.Text = elapsedHours.ToString("n2"); 
			}
			else
			{
				// Before anything has been logged there is no reference time, so both value labels
				// show N/A.
				lblTimeSinceValue.Text = "N/A"; 
			}
			calcRemaining();
		}
		#endregion

		#region loadProportionateHours() - load hours proportionatley from the last log entered...
		public void loadProportionateHours()
		{
			foreach(Control item in this.pnlEntries.Controls)
			{
				if (typeof(ctlLogEntry) == item.GetType())
				{
					//cast the item as a LogEntry.
					ctlLogEntry ple = (ctlLogEntry)item;
					float TimeSince = 0;
					try {
						// If the label holds N/A or any text that does not parse, TimeSince stays
						// 0 and every empty row is filled with "0.00".
						TimeSince = Convert.ToSingle(this.lblTimeSinceValue.Text);
					} catch (Exception) {}
					// lastProportion is the share this row had of the last saved total. For
					// example, 0.25 × 4.00 elapsed hours gives "1.00".
					float proportionateHours = (float)Math.Round(TimeSince * ple.lastProportion, 2);
					// Rows the user has already typed into keep their value, so repeated
					// activations never overwrite an entry.
					if ((ple.txtHours.Text == null) || (ple.txtHours.Text.Length == 0))
					{
						ple.txtHours.Text = proportionateHours.ToString("n2");
					}
				}
			}
		}
		#endregion loadProportionateHours()

		#region calcRemaining()
		public void calcRemaining()
		{
			if (DataProcessor.loggedOnce)
			{
				float hoursUsed = 0, Remaining; 
				foreach (Control item in pnlEntries.Controls)
				{
					// Hour boxes that are empty or do not parse count as 0 toward hoursUsed.
					if (item.GetType() == p_ctlLogEntry.GetType())
					{
						p_ctlLogEntry = (ctlLogEntry)item; 
						float i;
						try
						{
							i = Convert.ToSingle(p_ctlLogEntry.txtHours.Text); 
						}
						catch(Exception)
						{
							i = 0;
						}
						hoursUsed = hoursUsed + i; 
					}
				}
				// The result is clamped at 0 so over-allocation never shows a negative value. For
				// example, 3.50 elapsed minus rows of 1.0 and 0.5 gives "2.00". The label is
				// numeric here because loggedOnce is also the condition calcElapsed uses to write
				// a number.
				Remaining = Convert.ToSingle(Math.Round(Math.Max(Convert.ToSingle(lblTimeSinceValue.Text) - hoursUsed, 0), 1)); 
				lblTimeUnaccountedValue.Text = Remaining.ToString("n2"); 
			}
			else
			{
				lblTimeUnaccountedValue.Text = "N/A"; 
			}
		}
		#endregion

		#region timerUpdate_Tick() 8/22/2003
		private void timerUpdate_Tick(object sender, System.EventArgs e)
		{
			// Runs once a second, so both value labels follow the clock and the typed hours
			// without any other trigger.
			calcElapsed();
		}
		#endregion

		#region btnSave_Click
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			LogEntryColl lec = new LogEntryColl();
			ArrayList keepRecords = new ArrayList();

			foreach (Control item in pnlEntries.Controls)
			{
				if (item.GetType() == p_ctlLogEntry.GetType())
				{
					//cast the item as a LogEntry.
					ctlLogEntry le = (ctlLogEntry)item;
					// The first row that fails checkRequired or Validate ends the whole save.
					// Nothing is written, the form stays visible, and rows that passed earlier are
					// not saved either.
					if ((le.checkRequired()) && (le.Validate()))
					{
						// Every valid row is kept on the form, even those with zero or unparsable
						// hours, which are not saved.
						keepRecords.Add(item); //keep track of the entries we are saving

						if (le.txtHours.Text.Trim().Length > 0 && getFloat(le.txtHours.Text) > 0)
						{
							LogEntry le1 = new LogEntry();
							le1.ProjectName = le.cboProject.Text;
							le1.ProjectCode = le.cboProjCode.Text;
							if ((le.cboTasks.Text == null) || (le.cboTasks.Text.Length == 0))
							{
								// An empty task is stored as "_Default" so every saved entry
								// carries a task name.
								le1.Task = "_Default";
							}
							else
							{
								le1.Task = le.cboTasks.Text;
							}
							le1.Annotation = le.txtNote.Text;
							le1.TimeLogged = DateTime.Now;
							// getFloat turns text that does not parse into 0, but the check above
							// has already excluded such rows.
							le1.Hours = getFloat(le.txtHours.Text);
							le1.cost = le.cost;
							le1.cost_notes = le.cost_notes;
							lec.Add(le1);
						}
					}
					else
					{
						//Do not allow the save to continue if there is an error.
						return;
					}
				}
			}
			repopulateForm(keepRecords, lec); 
			this.Hide();
		}
		#endregion

		#region repopulateForm() - clears form and repopulates it with the entries the user has confirmed for keeping...
		/// <summary>
		/// After saving the entries, clear the form and repopulate it with only the entries to keep
		/// logged.
		/// </summary>
		/// <param name="keepThese"></param>
		private void repopulateForm(ArrayList keepThese, LogEntryColl doNotKeepColl)
		{
			// The panel is emptied and only the help label and the kept entries are re-added.
			// Starting at -5 puts the first entry at 0 and each next one 5 px below the previous one.
			pnlEntries.Controls.Clear(); 
			// Controls.Clear also removed lblHelp, so it has to be added back for showHelp to
			// work.
			pnlEntries.Controls.Add(this.lblHelp);

			int top = -5; 

			ctlLogEntry les; 
			float justsavedHourpercentage;
			foreach (Control item in keepThese)
			{
				les = (ctlLogEntry)item;
				try 
				{
					if (doNotKeepColl.TotalHours > 0)
					{
						// Each row's share of the saved total is used by loadProportionateHours.
						// For example, rows of 3 and 1 hours give 0.75 and 0.25. A zero total, or
						// hours that do not parse, give 0.
						justsavedHourpercentage = (Convert.ToSingle(les.txtHours.Text)/doNotKeepColl.TotalHours);
						les.lastProportion = justsavedHourpercentage;
					}
					else
					{
						les.lastProportion = 0;
					}
				} 
				catch (Exception) 
				{
					les.lastProportion = 0;
				}	

				if (les != null)
				{
					les.Top = top + 5; 
					pnlEntries.Controls.Add(les);
					// Each kept row is placed 5 px below the previous row's Bottom, in the order
					// the rows were kept.
					top = les.Bottom; 
				}
			}

			//save values to the columar format to the file
			//uses the 'DataProcessor'.writeLogEntriesToFile..
			DataProcessor.getInstance().writeLogEntriesToFile(doNotKeepColl);

			//Build current project information
			string nextProjectEntry = ""; 
			string nextProjTaskCode = ""; 
			string nextNote = ""; 
			string nextTask = ""; 

			//repopulate the drop down boxes with the stored values
			foreach(Control item in pnlEntries.Controls)
			{
				if (item.GetType() == p_ctlLogEntry.GetType())
				{
					//cast the item as a LogEntry.
					p_ctlLogEntry = (ctlLogEntry)item;

					// The row's current texts are captured before loadValues and clearHours run,
					// then written back into the row's controls below.
					nextProjectEntry = p_ctlLogEntry.cboProject.Text; //holds project name
					nextProjTaskCode = p_ctlLogEntry.cboProjCode.Text; //holds project code(s)
					nextNote = p_ctlLogEntry.txtNote.Text; //note(s) entry
					nextTask = p_ctlLogEntry.cboTasks.Text; //defined task(s)

					p_ctlLogEntry.loadValues();
					p_ctlLogEntry.clearHours(); //clears the hours column
					p_ctlLogEntry.cost = 0;
					p_ctlLogEntry.cost_notes = "";

					foreach (Control ctl in p_ctlLogEntry.Controls)
					{
						//for Dropdown box's that need to preserved their entries, the project dropdown...
						if (ctl.Name.Equals("cboProject"))
						{
							ComboBox cboProject = (ComboBox)ctl;
							//HAD TO LOOP AROUND BECAUSE SELECTING A STRING, 
							// WAS TRYING TO TYPECAST AS A 'PROJECT' CLASS. 
							//LOOPING AROUND COMPARES STRINGS ONLY. 
							int counter = 0; 
							// The items are Project objects, so the match is made on Name and the
							// item is selected by its index rather than by the string.
							foreach (Project thisproject in cboProject.Items)
							{
								if (thisproject.Name.Equals(nextProjectEntry))
								{
									cboProject.SelectedIndex = counter; 
									break; 
								}
								counter++; 
							}
						}
					}
					
					//BECAUSE VIRTUALLY 'FAKING' THE COMBO DROP DOWN LOAD IN THE 
					//CTLLOGENTRY CONTROL, NEED TO LOAD THESE VALUES BACK IN TO THE CONTROL
					//MANUALLY HERE: SEE CTLLOGENTRY CONTROL CODE
					ProjectColl pColl = DataProcessor.getInstance().getActiveProjects();

					foreach (Control ctl in p_ctlLogEntry.Controls)
					{
						//check the project code, place the appropriate code back in this combo box
						if (ctl.Name.Equals("cboProjCode"))
						{
							ComboBox cboProjCode = (ComboBox)ctl;
							// The project is matched without regard to case. If no active project
							// matches, the combo's DataSource is left as it was.
							foreach (Project thisproject in pColl)
							{
								if (thisproject.Name.ToLower().Equals(nextProjectEntry.ToLower()))
								{
									cboProjCode.DataSource = thisproject.Codes; 
									break;
								}
							}
							// With both members cleared the items are the plain code strings,
							// which the foreach below casts to string.
							cboProjCode.DisplayMember = "";
							cboProjCode.ValueMember = "";
							//selec the previously entered value in the drop down box...
							int counter = 0;
							foreach (string thiscode in cboProjCode.Items)
							{
								if (thiscode.Equals(nextProjTaskCode))
								{
									cboProjCode.SelectedIndex = counter;
									break;
								}
								counter++;
							}
						}
						if (ctl.Name.Equals("cboTasks"))
						{
							ComboBox cboTasks = (ComboBox)ctl;
							foreach (Project thisproject in pColl)
							{
								if (thisproject.Name.ToLower().Equals(nextProjectEntry.ToLower()))
								{
									cboTasks.DataSource = thisproject.Tasks; 
									break;
								}
							}
							cboTasks.DisplayMember = "";
							cboTasks.ValueMember = "";
							//selec the previously entered value in the drop down box...
							int counter = 0;
							foreach (string thistask in cboTasks.Items)
							{
								if (thistask.Equals(nextTask))
								{
									cboTasks.SelectedIndex = counter;
									break;
								}
								counter++;
							}
						}
						//for the annotations textbox
						if (ctl.Name.Equals("txtNote"))
						{
							TextBox txtNote = (TextBox)ctl;
							// The note is written back because loadValues was called on the row
							// after the note was captured.
							txtNote.Text = nextNote;
						}
					}
				}
			}
		}
		#endregion

		#region btnLater_Click() 8/22/2003
		private void btnLater_Click(object sender, System.EventArgs e)
		{
			// Hiding keeps the unsaved rows for the next time the form is shown.
			this.Hide();
		}
		#endregion

		#region menuItemReports_Click() @see ReportDates
		private void menuItemReports_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Form reportForm = new ReportDates();
			reportForm.TopMost = true;
			// The report dialog is modal, so it is disposed and this form hidden only after the
			// user closes it.
			reportForm.ShowDialog();
			reportForm.Dispose();
			this.Hide();
		}
		#endregion

		#region checkOnActivate() - ensures atleast one log entry is available each time 'activate' event is fired..
		/// <summary>
		/// Runs on every activation, so the panel always holds at least one row.
		/// </summary>
		private void checkOnActivate(object sender, System.EventArgs e)
		{
			int numcontrols=0;
			foreach (Control item in pnlEntries.Controls)
			{
				if (typeof(ctlLogEntry) == item.GetType())
				{
					numcontrols++;
				}
			}
			if (numcontrols == 0)
			{
				ctlLogEntry le = new ctlLogEntry();
				try
				{
					// The elapsed text is copied as it is, so before the first log the new row
					// shows N/A.
					le.txtHours.Text = this.lblTimeSinceValue.Text;
				}
				catch (Exception)
				{
					le.txtHours.Text = "1.0";
				}
				pnlEntries.Controls.Add(le); 
			}
			else
			{
				// Only empty hour boxes are filled, so values already typed in survive
				// reactivation.
				loadProportionateHours();
			}			
		}
		#endregion

		#region menuItemModify_Click() - editing dates @see EditDate
		private void menuItemModify_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			// EditDate is modeless and gets the main form, while this form hides itself first.
			Form ed = new EditDate(this.p_mainForm);
			ed.TopMost = true;
			ed.Show();
		}
		#endregion

		#region menuItemHelp_Click()
		private void menuItemHelp_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Form helpForm = new Help();
			helpForm.Show();
		}

		/// <summary>
		/// Exports the Log Entries to CSV (Comma Delimited) format in DOS Textmode.
		/// </summary>

		private void menuItemExport_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			// The export form is modeless and is not disposed here.
			System.Windows.Forms.Form csv = new CSVDates();
			csv.Show();
			csv.TopMost = true;
		}

		#endregion

		#region getFloat() 8/22/2003
		private float getFloat(string strText)
		{
			float tmp = 0f;
			try
			{
				// Uses the current culture's number format. For example, "1.25" gives 1.25, while
				// "abc", an empty string or "1:15" give 0.
				tmp = Convert.ToSingle(strText);
			}
			catch(Exception)
			{
				tmp = 0f;
			}	
			return tmp;
		}
		#endregion

		#region Start/Stop Window Autoclose Timer
		/// <summary>
		/// Window should autoclose if no activity has occurred within a certain time frame.
		/// </summary>

		public void startWindowUpTimer()
		{
			// The check means a call while the timer is running does not restart the countdown.
			if (!this.timerWindowTime.Enabled)
			{
				this.timerWindowTime.Enabled = true;
				this.timerWindowTime.Start();
			}
		}

		public void stopWindowUpTimer()
		{
			if (this.timerWindowTime.Enabled)
			{
				this.timerWindowTime.Stop();
				this.timerWindowTime.Enabled = false;
			}
		}
		#endregion

		#region User Interactions

		private void Log_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// With KeyPreview set, keystrokes in child controls also reach Log_KeyPress, so typing
			// anywhere cancels the auto-close. Mouse clicks count only on the form's own surface.
			this.stopWindowUpTimer();
		}

		private void Log_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			this.stopWindowUpTimer();
		}
		#endregion

		/// <summary>
		/// Hooked to pictureBox1's MouseEnter, and hideHelp to its MouseLeave.
		/// </summary>
		private void showHelp(object sender, System.EventArgs e)
		{
			this.lblHelp.Visible = true;
			this.lblHelp.Show();
		}

		private void hideHelp(object sender, System.EventArgs e)
		{
			this.lblHelp.Visible = false;
			this.lblHelp.Hide();
		}

		private void SystemEvents_SessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
		{
			// Tears the form down when the Windows session ends, without waiting for Log_Closing
			// to see the shutdown flag.
			ShutLogFormDown();
		}

		public void ShutLogFormDown()
		{
			// Each step has its own try so that a failure in one, such as a timer already set to
			// null by an earlier call, does not skip the rest.
			try 
			{
				this.stopWindowUpTimer();
			}
			catch {}
			try 
			{
				this.timerUpdate.Stop();
			}
			catch {}
			try 
			{
				this.timerUpdate.Dispose();
				this.timerUpdate = null;
			}
			catch {}
			try 
			{
				this.timerWindowTime.Stop();
			}
			catch {}
			try 
			{
				this.timerWindowTime.Dispose();
				this.timerWindowTime = null;
			}
			catch {}
			try 
			{
				// This Close goes back through Log_Closing, which lets it proceed only if a
				// shutdown or user exit has been flagged.
				Close();
				Dispose();
			}
			catch {}
		}

		/// <summary>
		/// Set the interval to check the time
		/// </summary>

		private void mnuSetInterval_Click(object sender, System.EventArgs e)
		{
			WindowInterval win = new WindowInterval();
			win.BringToFront();
			// The main form is taken off top-most before the modal interval dialog opens, so the
			// dialog can appear above it.
			LogIt.instance().TopMost = false;
			win.TopMost = true;
			win.ShowDialog();
		}
	}
}
