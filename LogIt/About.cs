/*
 * Shows program details, support links and registration status, and accepts an activation key. On
 * load, settings from Config fill the labels and populateRegInfo picks one of three layouts from
 * Registration: trial, registered or expired. Registering or closing ends in About_FormClosing,
 * which also disposes the main form if the program is unregistered and the trial has run out. The
 * form also watches the static Windows session-ending event for as long as it lives.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LogIt
{
	public class About : Form {
		private Label labelLogIt;
		private Label labelVersion;
		private Label labelCopyRight;
		private Button btnClose;
		private LinkLabel llEmail;
		private LinkLabel llURL;
		private Label lblURL;
		private Panel panel1;
		private Label lblRegTitle;
		private Label lblStatusTitle;
		private Label lblStatusText;
		private Panel pnlActivate;
		private Button btnRegister;
		private LinkLabel lnkPurchase;
		private Label lblEnterKey;
		/// <summary>
		/// The main form given to the constructor; About_FormClosing disposes it when the trial has
		/// expired.
		/// </summary>
		private LogIt p_mainForm;
		/// <summary>
		/// The four key boxes are joined in order 1 to 4 with no separator before validation.
		/// </summary>
		private TextBox txtReg4;
		private TextBox txtReg2;
		private TextBox txtReg3;
		private TextBox txtReg1;
		/// <summary>
		/// Read-only reference box, hidden until Ctrl+R in About_KeyDown.
		/// </summary>
		private TextBox tbRef;

		private System.ComponentModel.Container components;

		public About(LogIt mainForm)	{
			// add event handler for system shutdown event
			SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
			if ( p_mainForm == null ) {
				p_mainForm = mainForm;
			}
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && (components != null) ){
				components.Dispose();
			}
			// Removing works with a new delegate because delegates compare equal by target and
			// method.
			SystemEvents.SessionEnding -= new SessionEndingEventHandler(SystemEvents_SessionEnding);
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
			this.labelLogIt = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelCopyRight = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.llEmail = new System.Windows.Forms.LinkLabel();
			this.llURL = new System.Windows.Forms.LinkLabel();
			this.lblURL = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlActivate = new System.Windows.Forms.Panel();
			this.tbRef = new System.Windows.Forms.TextBox();
			this.txtReg4 = new System.Windows.Forms.TextBox();
			this.txtReg2 = new System.Windows.Forms.TextBox();
			this.txtReg3 = new System.Windows.Forms.TextBox();
			this.txtReg1 = new System.Windows.Forms.TextBox();
			this.lblEnterKey = new System.Windows.Forms.Label();
			this.lnkPurchase = new System.Windows.Forms.LinkLabel();
			this.btnRegister = new System.Windows.Forms.Button();
			this.lblStatusText = new System.Windows.Forms.Label();
			this.lblStatusTitle = new System.Windows.Forms.Label();
			this.lblRegTitle = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.pnlActivate.SuspendLayout();
			this.SuspendLayout();
			//
			// labelLogIt
			//
			this.labelLogIt.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelLogIt.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(64)), ((System.Byte)(0)));
			this.labelLogIt.Location = new System.Drawing.Point(9, 9);
			this.labelLogIt.Name = "labelLogIt";
			this.labelLogIt.Size = new System.Drawing.Size(258, 32);
			this.labelLogIt.TabIndex = 0;
			this.labelLogIt.Text = "LogIt! Time Logger";
			//
			// labelVersion
			//
			this.labelVersion.AutoSize = true;
			this.labelVersion.CausesValidation = false;
			this.labelVersion.Location = new System.Drawing.Point(32, 53);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(41, 13);
			this.labelVersion.TabIndex = 1;
			this.labelVersion.Text = "version";
			//
			// labelCopyRight
			//
			this.labelCopyRight.AutoSize = true;
			this.labelCopyRight.Location = new System.Drawing.Point(32, 80);
			this.labelCopyRight.Name = "labelCopyRight";
			this.labelCopyRight.Size = new System.Drawing.Size(50, 13);
			this.labelCopyRight.TabIndex = 2;
			this.labelCopyRight.Text = "copyright";
			//
			// btnClose
			//
			this.btnClose.Location = new System.Drawing.Point(226, 464);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(74, 22);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			//
			// llEmail
			//
			this.llEmail.AutoSize = true;
			this.llEmail.Location = new System.Drawing.Point(32, 99);
			this.llEmail.Name = "llEmail";
			this.llEmail.Size = new System.Drawing.Size(31, 13);
			this.llEmail.TabIndex = 5;
			this.llEmail.TabStop = true;
			this.llEmail.Text = "email";
			this.llEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llEmail_LinkClicked);
			//
			// llURL
			//
			this.llURL.AutoSize = true;
			this.llURL.Location = new System.Drawing.Point(32, 146);
			this.llURL.Name = "llURL";
			this.llURL.Size = new System.Drawing.Size(18, 13);
			this.llURL.TabIndex = 6;
			this.llURL.TabStop = true;
			this.llURL.Text = "url";
			this.llURL.Visible = false;
			this.llURL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llURL_LinkClicked);
			//
			// lblURL
			//
			this.lblURL.AutoSize = true;
			this.lblURL.Location = new System.Drawing.Point(32, 123);
			this.lblURL.Name = "lblURL";
			this.lblURL.Size = new System.Drawing.Size(83, 13);
			this.lblURL.TabIndex = 7;
			this.lblURL.Text = "Or you can visit:";
			//
			// panel1
			//
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																												this.pnlActivate,
																												this.lblStatusText,
																												this.lblStatusTitle,
																												this.lblRegTitle});
			this.panel1.Location = new System.Drawing.Point(35, 188);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(462, 270);
			this.panel1.TabIndex = 8;
			//
			// pnlActivate
			//
			this.pnlActivate.Controls.AddRange(new System.Windows.Forms.Control[] {
																												 this.tbRef,
																												 this.txtReg4,
																												 this.txtReg2,
																												 this.txtReg3,
																												 this.txtReg1,
																												 this.lblEnterKey,
																												 this.lnkPurchase,
																												 this.btnRegister});
			this.pnlActivate.Location = new System.Drawing.Point(20, 73);
			this.pnlActivate.Name = "pnlActivate";
			this.pnlActivate.Size = new System.Drawing.Size(418, 182);
			this.pnlActivate.TabIndex = 3;
			//
			// tbRef
			//
			this.tbRef.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.tbRef.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbRef.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbRef.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.tbRef.Location = new System.Drawing.Point(121, 27);
			this.tbRef.Name = "tbRef";
			this.tbRef.ReadOnly = true;
			this.tbRef.Size = new System.Drawing.Size(180, 27);
			this.tbRef.TabIndex = 15;
			this.tbRef.Visible = false;
			//
			// txtReg4
			//
			this.txtReg4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtReg4.Location = new System.Drawing.Point(312, 121);
			this.txtReg4.Name = "txtReg4";
			this.txtReg4.Size = new System.Drawing.Size(90, 24);
			this.txtReg4.TabIndex = 11;
			//
			// txtReg2
			//
			this.txtReg2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtReg2.Location = new System.Drawing.Point(110, 121);
			this.txtReg2.Name = "txtReg2";
			this.txtReg2.Size = new System.Drawing.Size(90, 24);
			this.txtReg2.TabIndex = 9;
			//
			// txtReg3
			//
			this.txtReg3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtReg3.Location = new System.Drawing.Point(211, 121);
			this.txtReg3.Name = "txtReg3";
			this.txtReg3.Size = new System.Drawing.Size(90, 24);
			this.txtReg3.TabIndex = 10;
			//
			// txtReg1
			//
			this.txtReg1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtReg1.Location = new System.Drawing.Point(9, 121);
			this.txtReg1.Name = "txtReg1";
			this.txtReg1.Size = new System.Drawing.Size(90, 24);
			this.txtReg1.TabIndex = 8;
			//
			// lblEnterKey
			//
			this.lblEnterKey.AutoSize = true;
			this.lblEnterKey.Location = new System.Drawing.Point(3, 94);
			this.lblEnterKey.Name = "lblEnterKey";
			this.lblEnterKey.Size = new System.Drawing.Size(214, 13);
			this.lblEnterKey.TabIndex = 4;
			this.lblEnterKey.Text = "If you have purchased a key, enter it below:";
			//
			// lnkPurchase
			//
			this.lnkPurchase.AutoSize = true;
			this.lnkPurchase.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkPurchase.Location = new System.Drawing.Point(93, 67);
			this.lnkPurchase.Name = "lnkPurchase";
			this.lnkPurchase.Size = new System.Drawing.Size(230, 17);
			this.lnkPurchase.TabIndex = 3;
			this.lnkPurchase.TabStop = true;
			this.lnkPurchase.Text = "Click to Purchase an Activation Key";
			this.lnkPurchase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPurchase_LinkClicked);
			//
			// btnRegister
			//
			this.btnRegister.Location = new System.Drawing.Point(160, 151);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(93, 26);
			this.btnRegister.TabIndex = 12;
			this.btnRegister.Text = "Activate";
			this.btnRegister.UseVisualStyleBackColor = true;
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			//
			// lblStatusText
			//
			this.lblStatusText.AutoSize = true;
			this.lblStatusText.Location = new System.Drawing.Point(122, 35);
			this.lblStatusText.Name = "lblStatusText";
			this.lblStatusText.Size = new System.Drawing.Size(68, 13);
			this.lblStatusText.TabIndex = 2;
			this.lblStatusText.Text = "lblStatusText";
			//
			// lblStatusTitle
			//
			this.lblStatusTitle.AutoSize = true;
			this.lblStatusTitle.Location = new System.Drawing.Point(17, 35);
			this.lblStatusTitle.Name = "lblStatusTitle";
			this.lblStatusTitle.Size = new System.Drawing.Size(99, 13);
			this.lblStatusTitle.TabIndex = 1;
			this.lblStatusTitle.Text = "Registration Status:";
			//
			// lblRegTitle
			//
			this.lblRegTitle.AutoSize = true;
			this.lblRegTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblRegTitle.Location = new System.Drawing.Point(152, 9);
			this.lblRegTitle.Name = "lblRegTitle";
			this.lblRegTitle.Size = new System.Drawing.Size(142, 13);
			this.lblRegTitle.TabIndex = 0;
			this.lblRegTitle.Text = "Registration Information";
			//
			// About
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(541, 498);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																 this.panel1,
																																 this.lblURL,
																																 this.llURL,
																																 this.llEmail,
																																 this.btnClose,
																																 this.labelCopyRight,
																																 this.labelVersion,
																																 this.labelLogIt});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About LogIt!";
			this.Load += new System.EventHandler(this.About_Load);
			this.Activated += new System.EventHandler(this.About_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.About_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.About_KeyDown);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.pnlActivate.ResumeLayout(false);
			this.pnlActivate.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void About_Load(object sender, System.EventArgs e) {
			Config config = Config.instance();

			this.Text = "About "+config.programName;
			labelLogIt.Text = config.programName;
			labelVersion.Text = "Version: "+config.ProductVersion;
			DateTime dt = DateTime.Now;
			labelCopyRight.Text = "Copyright 2005";
			if ( dt.Year != 2005 ) {
				labelCopyRight.Text += " - "+dt.Year.ToString();
			}
			labelCopyRight.Text += ", Sample Author";

			llEmail.Text = config.supportEmail;
			// The mailto string is kept in the link's data, so llEmail_LinkClicked passes it to
			// the shell unchanged.
			llEmail.Links[0].LinkData = "mailto:"+config.supportEmail+"?Subject=LogIt Support";
			// With the designer sizes, llEmail.Bottom is 112, so the label moves to 127 and the
			// link to 147.
			if ( config.supportURL.Length > 0 ) {
				// set the height of the "Or you can visit" label
				lblURL.Height = 25;
				// move the "visit" label below the email link
				lblURL.Top = llEmail.Bottom+15;
				// move the url to the bottom of the "visit" label
				llURL.Top = lblURL.Top+20;
				llURL.Text = config.supportURL;
				llURL.Links[0].LinkData = config.supportURL;
				llURL.Visible = true;
				llURL.Enabled = true;
			} else {
				// An empty support URL hides both the caption and its link.
				lblURL.Visible = false;
				llURL.Visible = false;
				llURL.Enabled = false;
			}

			panel1.Visible = true;
			pnlActivate.Visible = true;

			populateRegInfo();
			this.Refresh();


		}

		private void btnClose_Click(object sender, System.EventArgs e) {
			try {
				// Any error from closing or disposing is swallowed, so this click never raises.
				this.Close();
				this.Dispose();
			} catch {}
		}

		private void llEmail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			try {
				string email_address = (string)e.Link.LinkData;
				// Process.Start opens the mailto string with the default mail handler; failures
				// are ignored.
				System.Diagnostics.Process.Start(email_address);
			} catch(Exception) {
			}
		}

		private void llURL_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			try {
				string url = (string)e.Link.LinkData;
				System.Diagnostics.Process.Start(url);
			} catch(Exception) {
			}
		}
		private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e) {
			// Windows is shutting down.  cleanup and exit
			Logger logger = Logger.getInstance();
			logger.logMsg("System shutting down.  LogIt! closing.");
			// Only this form is disposed, after the log entry is written.
			this.Dispose();
		}

		private void lnkPurchase_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			// launch a browser for the url
			try {
				// Errors from VisitLink come here and are shown as a message box, but the form may
				// already be hidden.
				this.VisitLink();
			} catch(Exception) {
				MessageBox.Show("Unable to open link.");
			}
		}
		private void VisitLink() {
			//hide the about form while we visit the link
			try {
				// A failure to hide is ignored so the browser still opens.
				this.Hide();
			}catch {}
			// get our reference number
			string reference = Registration.instance().getReference();
			// visit the url with the refernce number
			System.Diagnostics.Process.Start("http://logit.example/purchase1.aspx?ref="+reference);
		}

		private void populateRegInfo() {
			panel1.Visible = true;
			pnlActivate.Visible = true;
			tbRef.Text = Registration.instance().getReference();
			// Zero days left still counts as trial. Registration is checked again in the next
			// branch, so only an unregistered copy with a negative day count reaches the expired
			// layout.
			if ( !Registration.instance().isRegistered() && Registration.instance().getTrialDaysLeft() >= 0 ) {
				lblStatusText.Text="(Unregistered): "+Registration.instance().getTrialDaysLeft()+" days left in trial period.";
				lblStatusText.ForeColor=System.Drawing.Color.DarkGreen;
				lblStatusText.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11 , System.Drawing.FontStyle.Bold);
				btnClose.ForeColor=System.Drawing.Color.DarkGreen;
				lblEnterKey.Text = "If you have purchased an activation key, enter it below:";
				btnClose.Text = "Close and Continue Trial";
				lblEnterKey.Visible=true;
				lblStatusText.Visible=true;
				btnRegister.Visible=true;
				lnkPurchase.Visible=true;
				txtReg1.Visible=true;
				txtReg2.Visible=true;
				txtReg3.Visible=true;
				txtReg4.Visible=true;

			} else if ( Registration.instance().isRegistered() ) {
				btnClose.ForeColor=System.Drawing.Color.Blue;
				lblStatusText.Text="REGISTERED\nThank you for registering!\n\nYour serial key is "+
					Registration.instance().getSerialKey();
				lblEnterKey.Visible=false;
				lblStatusText.Visible=true;
				btnRegister.Visible=false;
				lnkPurchase.Visible=false;
				txtReg1.Visible=false;
				txtReg2.Visible=false;
				txtReg3.Visible=false;
				txtReg4.Visible=false;
				// A registered copy hides the whole activation panel, not just its controls.
				pnlActivate.Visible=false;
				this.btnClose.Text = "Close";
			} else {
				btnClose.ForeColor=System.Drawing.Color.Blue;
				lblStatusText.Text="(UNREGISTERED): TRIAL PERIOD EXPIRED";
				lblEnterKey.Text = "If you have purchased an activation key, enter it below:";
				lblEnterKey.Visible=true;
				lblStatusText.Visible=true;
				btnRegister.Visible=true;
				lnkPurchase.Visible=true;
				txtReg1.Visible=true;
				txtReg2.Visible=true;
				txtReg3.Visible=true;
				txtReg4.Visible=true;
				this.btnClose.Text = "Close";
			}
		}

		private void btnRegister_Click(object sender, System.EventArgs e) {

			// we have a registration key

			if ( Registration.instance().register(this.txtReg1.Text+this.txtReg2.Text+this.txtReg3.Text+this.txtReg4.Text) ) {
				// The form closes whatever the result, which runs About_FormClosing.
				MessageBox.Show("Registration Successful!\n\nThank you for registering!");
			} else {
				MessageBox.Show("Invalid Registration");
			}
			this.Close();
		}

		private void About_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			// KeyPreview is on, so every key reaches this handler first and is marked handled
			// here.
			e.Handled = true;
			if (e.Control && e.KeyCode == Keys.R) {
				// The reference is fetched again so the box is current when it is shown.
				this.tbRef.Text = Registration.instance().getReference();
				this.pnlActivate.Visible = true;
				this.panel1.Visible = true;
				this.tbRef.Visible = true;
			}
		}

		private void About_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			// This checks to see if the app is registered or not
			// and the count of days is less than 0, not in base
			// time and not in trial time.
			if ( !Registration.instance().isRegistered() &&
				Registration.instance().getTrialDaysLeft() < 0 &&
				p_mainForm != null) {
				// Close the app
				p_mainForm.Dispose();
				// The dispose and close happen only when the copy is unregistered and days left is
				// below zero, so a trial at zero days keeps the main form open.
				p_mainForm.Close();
				
			}
		}

		private void About_Activated(object sender, System.EventArgs e) {
			// The button is resized and recentred on each activation because populateRegInfo
			// changes its text. With a 200-pixel button on the 541-wide client, Left becomes 170.
			this.btnClose.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 11 , System.Drawing.FontStyle.Bold);
			this.btnClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
			this.btnClose.AutoSize = true;
			this.btnClose.Left = (this.btnClose.Parent.Width - this.btnClose.Width)/2;
			// Integer division rounds down: (541 - 462) / 2 gives 39.
			this.panel1.Left = (panel1.Parent.Width - panel1.Width)/2;
		}
	}
}
