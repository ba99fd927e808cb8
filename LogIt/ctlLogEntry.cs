/*
 * A WinForms user control that edits one timesheet row and checks it. The constructor builds the
 * child controls and binds the active project list. When focus leaves the project combo, the code
 * and task lists are rebound for the typed project, and the old code or task is kept only if the
 * new lists contain it. Validating handlers flag field errors as the user moves between fields,
 * and checkRequired repeats those checks before saving. Keystrokes and clicks stop a timer on a
 * parent form of type Log, while hours edits and deletion ask a LogIt_Modify grandparent to
 * recalculate its total.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace LogIt
{
    /// <summary>
    /// One timesheet row: project, code and task combos, a note, hours and an optional cost. Each
    /// of the four required inputs has its own error provider so their messages do not overwrite
    /// each other.
    /// </summary>
    public class ctlLogEntry : System.Windows.Forms.UserControl  {
	    /// <summary>
	    /// The child controls are public, so the forms that own rows can read and fill the project,
	    /// code, note and hours directly.
	    /// </summary>
	    public System.Windows.Forms.ComboBox cboProject;
	    public System.Windows.Forms.ComboBox cboProjCode;
	    public System.Windows.Forms.TextBox txtNote;
	    public System.Windows.Forms.TextBox txtHours;
	    public System.Windows.Forms.ToolTip toolTip1;
	    public System.Windows.Forms.ErrorProvider errorProvider1;
	    /// <summary>
	    /// Despite its name, this box stays visible. It is borderless and out of the tab order, and
	    /// sits on the row's second line below the project combo.
	    /// </summary>
	    public TextBox txtDateTimeHidden;
	    /// <summary>
	    /// Invisible and out of the tab order; it only stores the lastProportion value as text.
	    /// </summary>
	    public TextBox txtLastProportion;
	    public ErrorProvider errorProvider2;
	    public ErrorProvider errorProvider3;
	    public ErrorProvider errorProvider4;
	    private System.Windows.Forms.Button btnDelete;
	    public ComboBox cboTasks;
	    private System.ComponentModel.IContainer components;
        private Button btnCost;
        private EntryForm prnt;

        /// <summary>
        /// Starts at 0 and changes only through the cost property. Changing it does not refresh the
        /// label until cost_notes is set.
        /// </summary>
        private decimal _cost;
        private Label lblAssociatedCost;
        /// <summary>
        /// Starts as a single space, which the cost_notes setter trims to blank, so a new row shows
        /// no cost label.
        /// </summary>
        private string _cost_notes = " ";

        public ctlLogEntry() {
            InitializeComponent();
            // Right-aligns hours so decimal values line up down the rows.
            txtHours.TextAlign = HorizontalAlignment.Right;
            // The project list is bound here, so codes and tasks are filled for whatever project
            // text the combo holds after binding.
            this.loadValues();
        }
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Besides layout, this wires every event handler below. The project combo's Leave event
        /// goes to projChanged, so codes and tasks refresh when focus leaves the project box.
        /// </summary>
        private void InitializeComponent() {

            this.components = new System.ComponentModel.Container();
            this.cboProject = new System.Windows.Forms.ComboBox();
            this.cboProjCode = new System.Windows.Forms.ComboBox();
            this.txtNote = new System.Windows.Forms.TextBox();
            this.txtHours = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnDelete = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtDateTimeHidden = new System.Windows.Forms.TextBox();
            this.txtLastProportion = new System.Windows.Forms.TextBox();
            this.errorProvider2 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider3 = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorProvider4 = new System.Windows.Forms.ErrorProvider(this.components);
            this.cboTasks = new System.Windows.Forms.ComboBox();
            this.btnCost = new System.Windows.Forms.Button();
            this.lblAssociatedCost = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider4)).BeginInit();
            this.SuspendLayout();this.cboProject.Location = new System.Drawing.Point(5, 5);this.cboProject.MaxDropDownItems = 20;
            this.cboProject.Name = "cboProject";
            this.cboProject.Size = new System.Drawing.Size(203, 21);
            this.cboProject.TabIndex = 0;
            this.toolTip1.SetToolTip(this.cboProject, "Project Name - You may choose an entry here from the dropdown list or just type a" +
                    " new one in the box.");
            this.cboProject.Validating += new System.ComponentModel.CancelEventHandler(this.cboProject_Validating);
            this.cboProject.Leave += new System.EventHandler(this.projChanged);
            this.cboProject.Enter += new System.EventHandler(this.cboProject_Enter);
            this.cboProject.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboProject_KeyUp);
            this.cboProject.Click += new System.EventHandler(this.cboProject_Click);
            // cboProjCode
            // 
            this.cboProjCode.Location = new System.Drawing.Point(224, 5);
            this.cboProjCode.MaxDropDownItems = 20;
            this.cboProjCode.Name = "cboProjCode";
            this.cboProjCode.Size = new System.Drawing.Size(128, 21);
            this.cboProjCode.TabIndex = 2;
            this.toolTip1.SetToolTip(this.cboProjCode, "Code - You may choose an entry here from the dropdown list or just type a new one" +
                    " in the box. ");
            this.cboProjCode.Validating += new System.ComponentModel.CancelEventHandler(this.cboProjCode_Validating);
            this.cboProjCode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.cboProjCode_KeyUp);
            this.cboProjCode.Click += new System.EventHandler(this.cboProjCode_Click);
            // 
            // txtNote
            // 
            this.txtNote.Location = new System.Drawing.Point(486, 5);
            this.txtNote.Name = "txtNote";
            this.txtNote.Size = new System.Drawing.Size(189, 20);
            this.txtNote.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txtNote, "Type description of work done here.");
            this.txtNote.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtNote_KeyUp);
            this.txtNote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtNote_MouseDown);
            this.txtNote.Enter += new System.EventHandler(this.txtNote_Enter);
            this.txtNote.Validating += new System.ComponentModel.CancelEventHandler(this.txtNote_Validating);
            // 
            // txtHours
            // 
            this.txtHours.Location = new System.Drawing.Point(679, 5);
            this.txtHours.Name = "txtHours";
            this.txtHours.Size = new System.Drawing.Size(40, 20);
            this.txtHours.TabIndex = 5;
            this.toolTip1.SetToolTip(this.txtHours, "Enter time worked in either decimal hours or hours:min format here.");
            this.txtHours.TextChanged += new System.EventHandler(this.txtHours_TextChanged);
            this.txtHours.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtHours_KeyUp);
            this.txtHours.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtHours_MouseDown);
            this.txtHours.Enter += new System.EventHandler(this.txtHours_Enter);
            this.txtHours.Validating += new System.ComponentModel.CancelEventHandler(this.txtHours_Validating);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::LogIt.Properties.Resources.DELETE;
            this.btnDelete.Location = new System.Drawing.Point(753, 4);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(20, 22);
            this.btnDelete.TabIndex = 6;
            this.toolTip1.SetToolTip(this.btnDelete, "Delete This Line");
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtDateTimeHidden
            // 
            this.txtDateTimeHidden.BackColor = System.Drawing.SystemColors.Control;
            this.txtDateTimeHidden.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtDateTimeHidden.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDateTimeHidden.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.txtDateTimeHidden.Location = new System.Drawing.Point(8, 28);
            this.txtDateTimeHidden.Name = "txtDateTimeHidden";
            this.txtDateTimeHidden.Size = new System.Drawing.Size(152, 11);
            this.txtDateTimeHidden.TabIndex = 5;
            this.txtDateTimeHidden.TabStop = false;
            // 
            // txtLastProportion
            // 
            this.txtLastProportion.Location = new System.Drawing.Point(213, 5);
            this.txtLastProportion.Name = "txtLastProportion";
            this.txtLastProportion.Size = new System.Drawing.Size(6, 20);
            this.txtLastProportion.TabIndex = 1;
            this.txtLastProportion.TabStop = false;
            this.txtLastProportion.Visible = false;
            // 
            // errorProvider2
            // 
            this.errorProvider2.ContainerControl = this;
            // 
            // errorProvider3
            // 
            this.errorProvider3.ContainerControl = this;
            // 
            // errorProvider4
            // 
            this.errorProvider4.ContainerControl = this;
            // 
            // cboTasks
            // 
            this.cboTasks.FormattingEnabled = true;
            this.cboTasks.Location = new System.Drawing.Point(359, 5);
            this.cboTasks.Name = "cboTasks";
            this.cboTasks.Size = new System.Drawing.Size(121, 21);
            this.cboTasks.TabIndex = 3;
            this.cboTasks.Click += new System.EventHandler(this.cboTask_Click);
            // 
            // btnCost
            // 
            this.btnCost.Location = new System.Drawing.Point(726, 5);
            this.btnCost.Name = "btnCost";
            this.btnCost.Size = new System.Drawing.Size(21, 21);
            this.btnCost.TabIndex = 7;
            this.btnCost.Text = "$";
            this.btnCost.UseVisualStyleBackColor = true;
            this.btnCost.Click += new System.EventHandler(this.btnCost_Click);
            // 
            // lblAssociatedCost
            // 
            this.lblAssociatedCost.AutoSize = true;
            this.lblAssociatedCost.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAssociatedCost.ForeColor = System.Drawing.Color.BlueViolet;
            this.lblAssociatedCost.Location = new System.Drawing.Point(356, 29);
            this.lblAssociatedCost.Name = "lblAssociatedCost";
            this.lblAssociatedCost.Size = new System.Drawing.Size(0, 13);
            this.lblAssociatedCost.TabIndex = 8;
            // 
            // ctlLogEntry
            // 
            this.Controls.Add(this.lblAssociatedCost);
            this.Controls.Add(this.btnCost);
            this.Controls.Add(this.cboTasks);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.txtLastProportion);
            this.Controls.Add(this.txtDateTimeHidden);
            this.Controls.Add(this.txtHours);
            this.Controls.Add(this.txtNote);
            this.Controls.Add(this.cboProjCode);
            this.Controls.Add(this.cboProject);
            this.Name = "ctlLogEntry";
            this.Size = new System.Drawing.Size(776, 47);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
            
        /// <summary>
        /// Any failure while loading projects is swallowed, which leaves the row usable with empty
        /// lists.
        /// </summary>
        public void loadValues() {
            try {
                
                ProjectColl myProjects = DataProcessor.getInstance().getActiveProjects();
                
                // DisplayMember and ValueMember are set before DataSource, so the combo shows and
                // returns each project's Name from the first binding.
                this.cboProject.DisplayMember = "Name";
                this.cboProject.ValueMember = "Name";
                this.cboProject.DataSource = myProjects;
                // This fetches the active projects a second time and matches them against the
                // combo text that binding just set.
                this.loadCodesAndTasks();


            } catch(Exception ) {
                //do nothing
            }
        }
        /// <summary>
        /// Runs when the project combo loses focus. The typed code and task are saved first because
        /// clearing the DataSource resets the combo text.
        /// </summary>
        public void projChanged(object sender, EventArgs e) {
            try {
                string codeText = this.cboProjCode.Text;
                string taskText = this.cboTasks.Text;

                // Both lists are unbound before rebinding. If a later step throws, they stay empty
                // and the error is only logged.
                this.cboProjCode.DataSource = null;
                this.cboTasks.DataSource = null;
                Project p = null;
                if (this.cboProject.Text != null) {
                    // The Project is built from the typed name alone, so a new name typed by the
                    // user still reaches the lookups below.
                    p = new Project(this.cboProject.Text);
                
                }
                if (p != null) {
                    // Codes and tasks come from DataProcessor by name, not from the Project object
                    // as in loadCodesAndTasks.
                    CodeColl codes = DataProcessor.getInstance().getCodes(p.Name);
                    TaskColl tasks = DataProcessor.getInstance().getTasks(p.Name);
                    this.cboProjCode.DataSource = codes;
                    this.cboTasks.DataSource = tasks;

                    bool match = false;
                    foreach (string code in codes) {
                        // The match ignores case and surrounding spaces, but the text the user
                        // typed is restored as it was.
                        if (code.ToLower().Trim().Equals(codeText.ToLower().Trim())) {
                            this.cboProjCode.Text = codeText;
                            match = true;
                            break;
                        }
                    }
                    // If the old code is not in the new project's list it is cleared, so a code
                    // from another project is not carried over.
                    if (!match) { this.cboProjCode.SelectedIndex = -1; }

                    // The flag is reset so a code match does not count as a task match.
                    match = false;
                    foreach (string task in tasks) {
                        if (task.ToLower().Trim().Equals(taskText.ToLower().Trim())) {
                            this.cboTasks.Text = taskText;
                            match = true;
                            break;
                        }
                    }
                    if (!match) { this.cboTasks.SelectedIndex = -1; }

                }
            } catch (Exception e1) {
                // Errors are written to the log only. The user sees no message, and the row keeps
                // whatever binding state it reached.
                Logger.getInstance().logMsg("Error trying to populate Project Codes.");
                Logger.getInstance().logMsg(e1.ToString());
            }
        }

        /// <summary>
        /// Only a project whose name equals the combo text, ignoring case, fills the lists. If none
        /// matches, both lists stay empty.
        /// </summary>
        public void loadCodesAndTasks() {
            // Unlike projChanged, this reads Codes and Tasks from the Project objects and does not
            // restore typed text. The name match ignores case but not surrounding spaces.
            ProjectColl myProjects = DataProcessor.getInstance().getActiveProjects();
            // DataSource is cleared before Items.Clear, because a bound ComboBox does not allow
            // its Items to be changed.
            this.cboProjCode.DataSource = null;
            this.cboProjCode.Items.Clear();
            this.cboTasks.DataSource = null;
            this.cboTasks.Items.Clear();
            foreach (Project p in myProjects) {
                // If several active projects match the name ignoring case, each one rebinds the
                // lists in turn, so the last match wins.
                if (p.Name.ToLower().Equals(cboProject.Text.ToLower()))  
                {

                    if (p.Codes != null && p.Codes.Count >0) {
                        cboProjCode.DataSource = p.Codes;
                        
                    } else {
                         // A project with no codes leaves the code combo unbound and empty, with
                         // no fallback entry like the one given for tasks.
                         cboProjCode.DataSource = null;
                    }

                    if (p.Tasks!= null && p.Tasks.Count > 0) {
                        cboTasks.DataSource = p.Tasks;
                    } else {
                        // A project with no tasks still offers "_Default", the same task name that
                        // old five-field records are upgraded to.
                        List<string> l = new List<string>();
                        l.Add("_Default");
                        cboTasks.DataSource = l;
                    }
                }
            }

        }

        /// <summary>
        /// Kept as text in a hidden box. Text that does not parse reads back as 0.
        /// </summary>
        public float lastProportion {
            get {
                try {
                    // Convert.ToSingle uses the current culture, and an empty box throws
                    // FormatException, so a row that never had this value set reads 0.
                    return Convert.ToSingle(this.txtLastProportion.Text);
                } catch { return 0;}
            }
            set {
                try { this.txtLastProportion.Text = Convert.ToString(value); } catch { this.txtLastProportion.Text = Convert.ToString(0f); }
            
            }
        }

        /// <summary>
        /// A plain accessor. Setting cost alone does not update lblAssociatedCost.
        /// </summary>
        public decimal cost
        {
            get
            {
                return this._cost;
            }
            set
            {
                this._cost = value;
            }
        }

        public string cost_notes
        {
            get
            {
                return _cost_notes;
            }
            set
            {
                _cost_notes = value;
                // The label shows when there is a positive cost or non-blank notes. Cost should be
                // set before notes, because only this setter refreshes the label.
                if (this._cost > 0 || this._cost_notes.Trim().Length>0)
                {
                    // For example, notes "Travel" with cost 12.5 show "Travel($12.50)" in a US
                    // culture. The default single-space notes with cost 5 show " ($5.00)". The
                    // currency format follows the current culture.
                    this.lblAssociatedCost.Text = this._cost_notes + "(" + this.cost.ToString("C") + ")";
                }
                else
                {
                    this.lblAssociatedCost.Text = "";
                }
            }
        }
        

        public void clearHours() {
           // Setting the text raises TextChanged, which triggers a total recalculation on the
           // modify form.
           this.txtHours.Text = "";
        }

        /// <summary>
        /// Accepts decimal hours or h:mm and rewrites h:mm as decimal, for example "1:30" becomes
        /// 1.5 and "2:45" becomes 2.75. Either side may be empty, so ":30" gives 0.5. Errors are
        /// only flagged and focus is never cancelled.
        /// </summary>
        private void txtHours_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            float hours = 0;
			bool allGood = true;
			String msg = "";
		    if (txtHours.Text.Length > 0 ) {
                // Any colon sends the text down the h:mm path. Text without a colon is parsed as
                // decimal hours.
                int idx = txtHours.Text.IndexOf(":");
                if (idx >= 0) {
                    try {

                        float h = 0;
                        float m = 0;
                        float totalhours = 0;
                        // The count of 2 keeps split[1] present whenever a colon exists. "1:2:3"
                        // splits into "1" and "2:3", and the second part fails to convert, so the
                        // parse error is shown.
                        string[] split =  this.txtHours.Text.Split(new char[] {':'}, 2);
                        if (split[0] != null && split[0].Length > 0) {
                            h = Convert.ToSingle(split[0]);
                        }
                        if (split[1] != null && split[1].Length > 0) {
                            m = Convert.ToSingle(split[1]);
                        }
                        // Minutes are not range-checked, so "1:90" gives 2.5. Negative values in
                        // h:mm form are not rejected here.
                        totalhours = h + (m / 60.0f);
                        // The format keeps one to two decimals, so "1:20" gives 1.333… and is
                        // written as "1.33", and "2:00" is written as "2.0". Rewriting the text
                        // raises TextChanged and recalculates the total.
                        this.txtHours.Text = totalhours.ToString("###0.0#");
                    } catch {
                        allGood = false;
                        msg = "Could not parse time correctly. Check format.";
                    }

                } else{
				    try {
                        // Parsed with the current culture. The value is only checked and is never
                        // written back.
                        hours = Convert.ToSingle(txtHours.Text);
				    }catch{
					    allGood = false;
					    msg = "Hours must be numeric";
				    }
				    if (allGood && hours < 0) {
					    allGood = false;
					    msg = "Hours cannot be negative";
				    }
                }
			}
			if (allGood == false) {
				this.errorProvider4.SetError(txtHours, msg);
			} else {
				this.errorProvider4.SetError(txtHours, "");
			}
        }

        private void cboProjCode_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            bool allGood = true;
		    string msg = "";
		    // No trim is applied here, so a code of spaces passes this check, and checkRequired
		    // rejects it later.
		    if (this.cboProjCode.Text.Length==0) {
			    allGood = false;
			    msg = "Code must not be blank.";
		    }
		    if (allGood == false) {
			    this.errorProvider2.SetError(cboProjCode, msg);
		    } else {
			    this.errorProvider2.SetError(cboProjCode, "");
		    }
        }

        private void cboProject_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            bool allGood = true;
		    String msg = "";
		    // As with the code combo, a project name of only spaces passes here but fails
		    // checkRequired.
		    if (cboProject.Text.Length==0) {
			    allGood = false;
			    msg = "Project/Customer must not be blank.";
		    }
		    if (allGood == false) {
			    this.errorProvider1.SetError(cboProject, msg);
		    } else {
			    this.errorProvider1.SetError(cboProject, "");
		    }
        }

        private void txtNote_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            bool allGood = true;
		    String msg = "";
		    // Unlike the two combo checks, the note is trimmed here, so whitespace-only notes are
		    // flagged at once.
		    if (this.txtNote.Text.Trim().Length==0) {
			    allGood = false;
			    msg = "Notes must not be blank.";
		    }
		    if (allGood == false) {
			    this.errorProvider3.SetError(txtNote, msg);
		    } else {
			    this.errorProvider3.SetError(txtNote, "");
		    }
        }

        /// <summary>
        /// Final check before saving. It sets or clears every error icon and returns false if any
        /// field fails. Blank hours are written back as "0" rather than being treated as an error.
        /// </summary>
        public bool checkRequired() {
            bool pass = true;
            // These checks trim the text, so whitespace-only input that passed the Validating
            // handlers fails here.
            if ( this.cboProject.Text==null  || this.cboProject.Text.Trim().Length == 0){
                pass = false;
                String msg = "Project/Customer cannot be blank.";
                this.errorProvider1.SetError(this.cboProject, msg);
            }else{
                this.errorProvider1.SetError(this.cboProject, "");
            }
            if ( this.cboProjCode.Text==null  || this.cboProjCode.Text.Trim().Length==0) {
                pass = false;
                String msg = "Code cannot be blank.";
                this.errorProvider2.SetError(this.cboProjCode, msg);
            }else{
                this.errorProvider2.SetError(this.cboProjCode, "");
            }
            if ( this.txtNote.Text ==null  || this.txtNote.Text.Trim().Length==0) {
                pass=false;
                String msg = "Notes cannot be blank.";
                this.errorProvider3.SetError(this.txtNote, msg);
            }
            else {
                this.errorProvider3.SetError(this.txtNote, "");
            }
            try{
                // The hours error is cleared first, so a stale message from txtHours_Validating
                // disappears once the text parses.
                this.errorProvider4.SetError(this.txtHours, "");
                // Only these two exceptions are caught, so an OverflowException from a very large
                // number is not turned into a field error.
                if ( this.txtHours.Text.Trim().Length==0) {
                    // Writing "0" raises TextChanged, so the displayed total is recalculated
                    // before saving.
                    this.txtHours.Text = "0";
                    
                }else if (Convert.ToSingle(this.txtHours.Text)<0) {
                    this.errorProvider4.SetError(this.txtHours, "Hours must be >= 0");
                    pass = false;
                }

            }catch(InvalidCastException) {			
                this.errorProvider4.SetError(this.txtHours, "Hours must be numeric.");
                pass=false;
            }catch(FormatException) {
                this.errorProvider4.SetError(this.txtHours, "Hours must be numeric.");
                pass = false;

            }
            return pass;

        }

        private void clearErrors() {
            this.errorProvider1.SetError(this.cboProject, "");
            this.errorProvider2.SetError(this.cboProjCode, "");
            this.errorProvider3.SetError(this.txtNote, "");
            this.errorProvider4.SetError(this.txtHours, "");


        }

        private void cboProject_Enter(object sender, System.EventArgs e) {
        }



        private void txtNote_Enter(object sender, System.EventArgs e) {
        }

        private void txtHours_Enter(object sender, System.EventArgs e) {
        }

        /// <summary>
        /// Typing while the list is dropped down is cancelled and flagged. Any keystroke also stops
        /// the parent window timer.
        /// </summary>
        private void cboProject_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (this.cboProject.DroppedDown) {
                this.cboProject.Text = "";
                // Alignment is set on every flagged keystroke so the icon sits at the combo's
                // top-right corner.
                this.errorProvider1.SetIconAlignment(this.cboProject, ErrorIconAlignment.TopRight);
                this.errorProvider1.SetError(this.cboProject,"Entering text not allowed while\ndropdown list is shown.");
            } else {
                this.errorProvider1.SetError(this.cboProject, "");
            }
            // The timer is stopped on every key, whether or not the text was rejected.
            stopWindowTimer();
            
        }

        private void cboProjCode_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (this.cboProjCode.DroppedDown) {
                this.cboProjCode.Text = "";
                // This uses errorProvider1 even for the code combo, so the message sits apart from
                // errorProvider2's blank-code error.
                this.errorProvider1.SetIconAlignment(this.cboProjCode, ErrorIconAlignment.TopRight);
                this.errorProvider1.SetError(this.cboProjCode, "Entering text not allowed while\ndropdown list is shown.");
            } else {
                this.errorProvider1.SetError(this.cboProjCode, "");
            }
            stopWindowTimer();
        }

        /// <summary>
        /// The parent form type is matched by name, ignoring case. If the control has no parent
        /// form, ParentForm is null and this throws.
        /// </summary>
        private void stopWindowTimer() {
	        if (this.ParentForm.GetType().Name.ToLower().Equals("log")){
		        // The cast is safe only because the type name was matched just above, with Log
		        // assumed to be that type.
		        Log prnt = (Log)(this.ParentForm);
		        prnt.stopWindowUpTimer();
	        }
        }



        private void txtNote_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            stopWindowTimer();
        }

        private void txtHours_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            stopWindowTimer();
        }

        private void cboProject_Click(object sender, System.EventArgs e) {
            stopWindowTimer();
        }

        private void cboProjCode_Click(object sender, System.EventArgs e) {
            stopWindowTimer();
        }

        /// <summary>
        /// The task combo has only Click wired, so typing in it does not stop the timer or get the
        /// dropped-down check.
        /// </summary>
        private void cboTask_Click(object sender, EventArgs e)
        {
            stopWindowTimer();
        }

        private void txtNote_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            stopWindowTimer();
        }

        private void txtHours_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            stopWindowTimer();
        }

        /// <summary>
        /// Hours are zeroed and the total is recalculated before the row is removed, so the
        /// displayed total drops this row's time.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e) {
            this.txtHours.Text = "0";
            setTotalHours();
            // The row is removed before Dispose. After removal Parent is null, so setTotalHours
            // must run first, as it does above.
            this.Parent.Controls.Remove(this);
            this.Dispose();
        }

        private void txtHours_TextChanged(object sender, System.EventArgs e) {
            // Runs on every change to the text, including writes made by validation,
            // checkRequired, clearHours and delete.
            setTotalHours();
        }

        /// <summary>
        /// The total is only recalculated when the grandparent is the modify form. Any other
        /// layout, or a missing parent, is silently ignored.
        /// </summary>
        private void setTotalHours() {
            try {
                // The test compares the full type name as a string, so a subclass of LogIt_Modify
                // would not match. The grandparent is used because the row sits inside an
                // intermediate container.
                if (this.Parent.Parent.GetType().ToString().Equals(("LogIt.LogIt_Modify"))) {
                    ((LogIt_Modify) this.Parent.Parent).calcTotalHoursDisplayed();
                }
            } catch { }
        }

        /// <summary>
        /// The cost dialog receives this row so it can set cost and cost_notes directly.
        /// </summary>
        private void btnCost_Click(object sender, EventArgs e)
        {
            // The dialog gets this row and edits cost and cost_notes itself. ShowDialog blocks
            // until the dialog closes.
            Cost c = new Cost(this);
            c.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // explicitly.
            c.Dispose();


        }

    }
}
