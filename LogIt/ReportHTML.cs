using System;
using System.IO;
using System.Net;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LogIt
{
	/// <summary>
	/// Form that turns a ReportItemColl into an HTML file on disk and shows it in an embedded
	/// browser with close, print and save toolbar buttons.
	/// </summary>
	public class ReportHTML : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tbtnClose;
		private System.Windows.Forms.ToolBarButton tbtnPrint;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ToolBarButton tbtnSaveAs;
		private System.Windows.Forms.WebBrowser webBrowser1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ReportHTML(ReportItemColl ric)
		{
			// Subscribes to a static event, so the handler keeps this form reachable until Dispose
			// detaches it.
			SystemEvents.SessionEnding += new SessionEndingEventHandler(SystemEvents_SessionEnding);
			InitializeComponent();

			this.Text = Config.instance().programName;
			// The report is built and navigated to during construction, so a write failure calls
			// Close before the form has been shown.
			loadData(ric);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				SystemEvents.SessionEnding -= new SessionEndingEventHandler(SystemEvents_SessionEnding);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportHTML));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbtnClose = new System.Windows.Forms.ToolBarButton();
			this.tbtnPrint = new System.Windows.Forms.ToolBarButton();
			this.tbtnSaveAs = new System.Windows.Forms.ToolBarButton();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this.tbtnClose,
																						this.tbtnPrint,
																						this.tbtnSaveAs});
			this.toolBar1.DropDownArrows = true;
			this.toolBar1.ImageList = this.imageList2;
			this.toolBar1.Location = new System.Drawing.Point(0, 0);
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.Size = new System.Drawing.Size(792, 42);
			this.toolBar1.TabIndex = 0;
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// tbtnClose
			// 
			this.tbtnClose.ImageIndex = 0;
			this.tbtnClose.Name = "tbtnClose";
			this.tbtnClose.Text = "Close";
			this.tbtnClose.ToolTipText = "Close";
			// 
			// tbtnPrint
			// 
			this.tbtnPrint.ImageIndex = 1;
			this.tbtnPrint.Name = "tbtnPrint";
			this.tbtnPrint.Text = "Print";
			this.tbtnPrint.ToolTipText = "Print Report";
			// 
			// tbtnSaveAs
			// 
			this.tbtnSaveAs.ImageIndex = 2;
			this.tbtnSaveAs.Name = "tbtnSaveAs";
			this.tbtnSaveAs.Text = "Save As";
			this.tbtnSaveAs.ToolTipText = "Save Report to File";
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "");
			this.imageList2.Images.SetKeyName(1, "");
			this.imageList2.Images.SetKeyName(2, "");
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 42);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(792, 513);
			this.webBrowser1.TabIndex = 1;
			// 
			// ReportHTML
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(792, 555);
			this.Controls.Add(this.webBrowser1);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(10, 10);
			this.Name = "ReportHTML";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LogIt! Report";
			this.TopMost = true;
			this.SizeChanged += new System.EventHandler(this.ReportHTML_SizeChanged);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		
		private void loadData(ReportItemColl ric) 
		{
			writeReport(ric);
		}

		private void writeReport(ReportItemColl ric) 
		{
			// Every report goes to one fixed file, so opening a second report replaces the first
			// one's file while its window may still display it.
			string reportFile = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\LogIt!"+" Time Logger\\logitReport.html";
			// The old file is removed first so a lock held by another window is reported with a
			// clear message; on failure nothing is written and the form stays open empty.
			if (File.Exists(reportFile)) 
			{
				try 
				{
					File.Delete(reportFile);
				} 
				catch (Exception e) 
				{
					string msg = "Could not delete old report. Please check to make\n"
						+"sure that "+reportFile+"\n"
						+"is not open in another window or write-protected.";
					MessageBox.Show(msg,"Error Creating Report",MessageBoxButtons.OK,MessageBoxIcon.Error);
					Logger.getInstance().logMsg("Error trying to delete report file.");
					Logger.getInstance().logMsg(e.ToString());
					return;
				}
			}

			// The section order matters: writeDocBegin leaves BODY and DIV open, writeTableHeader
			// opens the TABLE, and writeEndTags closes only TABLE and HTML.
			StringBuilder sb = new StringBuilder();	
			writeDocBegin(sb, ric);
			writeTableHeader(sb);
			buildContent(sb, ric);
			writeEndTags(sb);

			// On success the browser loads the file from disk rather than the string, so Save As
			// and Print work on that same file.
			if (writeFileToDisk(sb, reportFile)) 
			{
				webBrowser1.Navigate(reportFile);
			}
			else 
			{
				//close form
				Close();
			}
		}

		private void writeDocBegin(StringBuilder sb, ReportItemColl ric) 
		{
			sb.Append("<HTML>");
			nl(sb);
			sb.Append("<HEAD>");
			nl(sb);
			sb.Append("<STYLE>");
			nl(sb);
			sb.Append("body{	font: Arial;	font-size: 10pt;	background-color: White;}"
				+"TH{	font-weight: bold;	font-size: 12pt;	background-color: lightsteelblue;	border-right: black .02em solid;	padding-right: 4px;	padding-left: 4px;	padding-bottom: 2px;	border-left: black 0px solid;	padding-top: 2px;	text-align:left;}"
				+"TD{	border-right: gray 0.02em solid;	padding-right: 4px;	padding-left: 4px;	font-size: 10pt;	padding-bottom: 2px;	vertical-align: top;	border-left: gray 0em;	padding-top: 2px;	border-bottom: whitesmoke 0.01em solid;	font-family: Arial;}"
				+"TABLE{	border-right: white 0px;	border-top: white 0px;	border-left: white 0px;	border-bottom: white 0px;	padding: 0px 0px 0px 0px;}"
				+"TD.subtotal{	border-right: white 0px;	border-top: black 1px solid;	font-weight: bold;	font-size: 11pt;	border-left: white 0px;	color: #336699;	border-bottom: black 1px solid;	font-family: Arial, 'Arial Black' , Sans-Serif;	background-color: white;	text-align: right;}"
				+"TD.reporttotal{	border-right: white 0px;	border-top: black 0px solid;	font-weight: bold;	font-size: 12pt;	border-left: white 0px;	color: mediumblue;	border-bottom: black 4px double;	font-family: 'Lucida Sans' , Arial, Sans-Serif, 'Courier New';	background-color: threedlightshadow;	font-variant: small-caps;}"
				+"TD.newday{	font-weight: bold;	font-size: 10pt;	font-family: 'Arial Narrow' , 'Book Antiqua' , 'Century Schoolbook';	background-color: #dbe1ff;}"
				+"TD.border{	border-right:solid 0.02em gray;	}"
				+"TD.noborder{	border:solid 0px white;	}"
				+"TD.catTitle{	font-weight: bold;	font-size: 10pt;	border-top: none;	font-style: italic;	font-family: Arial, 'Book Antiqua' , Sans-Serif;	border-right-style: none;	border-left-style: none;	background-color: #dbe1ff;	border-bottom: solid 1px black;}"
				+"TD.catValue{	font-size: 9pt;	border-top-style: none;	font-family: Arial, 'Book Antiqua' , Sans-Serif;	border-right-style: none;	border-left-style: none;	text-align: right;	border-bottom-style: none;}"
				+"TH.hours{	text-align: right;}");
			nl(sb);
			sb.Append("</STYLE>");
			sb.Append("</HEAD>");
			nl(sb);
			sb.Append("<BODY>");
			nl(sb);
			sb.Append("<DIV align='center'>");
			nl(sb);
			sb.Append("<H2>LogIt! Report ");
			sb.Append(ric.beginDate.ToShortDateString());
			// The range suffix is added only when the two dates fall on different calendar days;
			// the time of day is ignored, so 3/1 09:00 to 3/1 17:00 shows a single date.
			if (ric.endDate.Month != ric.beginDate.Month
				|| ric.endDate.Day != ric.beginDate.Day
				|| ric.endDate.Year != ric.beginDate.Year) 
			{
				sb.Append(" to ");
				sb.Append(ric.endDate.ToShortDateString()); 
			}
			sb.Append("</H2>");
			nl(sb);
			sb.Append("</DIV>");
			nl(sb);
		}

		private void writeTableHeader(StringBuilder sb) 
		{ 
			nl(sb);
			sb.Append("<TABLE cellspacing=0 cellpadding=0 border=0 width='100%'>");
			nl(sb);
			sb.Append("<TR>");
			nl(sb);
			sb.Append("<TH width=25%>Project/Customer</TH>");
			sb.Append("<TH width=15%>Code</TH>");
			sb.Append("<TH width=15%>Task</TH>");
			sb.Append("<TH width=30%>Notes</TH>");
			sb.Append("<TH width=15% class='hours'>Amount</TH>");
			sb.Append("</TR>");
			nl(sb);
		}

		/// <summary>
		/// Writes one block per day with detail rows and day subtotals, then report totals, then
		/// the per-combination totals held by the collection. Rows are grouped by exact DateTime
		/// equality on ri.date, so items must share a time component to fall into the same day.
		/// </summary>
		private void buildContent(StringBuilder sb, ReportItemColl p_ric) 
		{
			// Sorting first is required because a day subtotal is emitted whenever the date
			// changes; unsorted input would split one day into several blocks.
			p_ric.Sort();
			float totalHoursForDay = 0.0f;
			float totalHoursForReport = 0.0f;
			decimal costSummaryForReport = 0;
			decimal costSummaryForDay = 0;
			// This initial value is never printed because firstPass forces a day heading before
			// any subtotal. With an empty collection, though, the closing rows below still print a
			// zero subtotal labelled with today's date.
			DateTime previousDate = DateTime.Now;
			bool firstPass = true;
			string subtotalHeader = "";
			foreach (ReportItem ri in p_ric) 
			{
				if(firstPass || ri.date != previousDate)
				{//first line or a new day
					// The subtotal belongs to previousDate, the day just finished, and must be
					// written before the running day totals are reset below.
					if (!firstPass) { //new day, totaling old day

						//write total for day row
						tr(sb);
						// Two blank cells plus a two-column label plus one amount cell make the
						// five columns of the header row.
						writeBlankTD(sb, 2, "subtotal");
						subtotalHeader = "Total Hours for "+previousDate.ToShortDateString();
						writeTD(subtotalHeader, sb, 2, "subtotal");
						writeTD(totalHoursForDay.ToString("n2"), sb, "subtotal", HorizontalAlignment.Right);
						tr2(sb);

						//write total billing for day row
						if (p_ric.showCosts) 
						{
							tr(sb);
							writeBlankTD(sb, 2, "subtotal");
							subtotalHeader = "Total Associated Costs for "+previousDate.ToShortDateString();
							writeTD(subtotalHeader, sb, 2, "subtotal");
							writeTD(costSummaryForDay.ToString("C"), sb, "subtotal", HorizontalAlignment.Right);
							tr2(sb);

							//blank container row
							tr(sb);
							// The spacer row after a day appears only when costs are shown;
							// without costs one day's heading follows the previous subtotal
							// directly.
							writeBlankTD(sb, false, 5);
							tr2(sb);
						}
					}
	
					//write new day heading
					tr(sb);
					writeTD(ri.date.ToLongDateString(), sb, 5, "newday");
					tr2(sb);
					firstPass = false;
					totalHoursForDay = 0;
					costSummaryForDay = 0;
				}//new day
				
				//project detail lines
				tr(sb);
				// User-entered text is HTML-encoded so characters such as < or & in names, codes
				// or tasks cannot break the markup.
				writeTD(WebUtility.HtmlEncode(ri.projectName), sb);
				writeTD(WebUtility.HtmlEncode(ri.projectCode), sb);
				writeTD(WebUtility.HtmlEncode(ri.task), sb);
				string notes = String.Empty;
				// A non-breaking space keeps an empty notes cell from collapsing.
				if (ri.annotationsummary != null && ri.annotationsummary.Trim().Length > 0) 
				{
					notes = WebUtility.HtmlEncode(ri.annotationsummary);
				}
				else 
				{
					notes = "&nbsp;";
				}
				if (p_ric.showCosts && ri.cost_summary != null && ri.cost_summary.Trim().Length > 0) 
				{
					// The cost note is encoded, while the "<br/>" prefix is literal markup, so
					// this string must not be encoded again.
					notes = notes + "<br/>Associated Costs: " + WebUtility.HtmlEncode(ri.cost_summary.Trim());
				}
				writeTD(notes, sb);
				writeTD(ri.hours.ToString("n2"), sb, HorizontalAlignment.Right);
				tr2(sb);
				
				// Hours are summed as float and shown with "n2", so accumulated float rounding can
				// make a total differ in the last digit from the sum of the shown rows, for
				// example 0.1 added thirty times.
				totalHoursForDay += ri.hours;
				totalHoursForReport += ri.hours;
				// Costs are summed as decimal and are added even when showCosts is false, in which
				// case the totals are simply not printed.
				costSummaryForDay += ri.cost;
				costSummaryForReport += ri.cost;
				previousDate = ri.date;
			}//for each report item
			
			#region write last rows, total for the day and blank container row
			// The last day has no following date change to trigger its subtotal, so it is written
			// once here after the loop.
			tr(sb);
			subtotalHeader = "Total Hours for "+previousDate.ToShortDateString();
			writeBlankTD(sb, 2, "subtotal");
			writeTD(subtotalHeader, sb, 2, "subtotal");
			writeTD(totalHoursForDay.ToString("n2"), sb, "subtotal", HorizontalAlignment.Right);
			tr2(sb);

			if (p_ric.showCosts) 
			{
				tr(sb);
				subtotalHeader = "Total Associated Costs for "+previousDate.ToShortDateString();
				writeBlankTD(sb, 2, "subtotal");
				writeTD(subtotalHeader, sb, 2, "subtotal");
				writeTD(costSummaryForDay.ToString("C"), sb, "subtotal", HorizontalAlignment.Right);
				tr2(sb);
			}

			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			#endregion

			#region write the Total Hours and Costs for the report, then a blank container
			tr(sb);
			// A four-column label plus one amount cell fills the five columns.
			writeTD("Total Hours For Report", sb, 4, "reporttotal");
			writeTD(totalHoursForReport.ToString("n2"), sb, "reporttotal", HorizontalAlignment.Right);
			tr2(sb);

			if (p_ric.showCosts) 
			{
				tr(sb);
				// As for the hours, a four-column label plus one amount cell fills the five columns.
				writeTD("Total Associated Costs For Report", sb, 4, "reporttotal");
				writeTD(costSummaryForReport.ToString("C"), sb, "reporttotal", HorizontalAlignment.Right);
				tr2(sb);
			}
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			#endregion
		
			#region write Total Hours for the Project/Customer Name/Code/Task combinations
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			tr(sb);
			writeTD("Total Hours For Each Project/Customer [Code/Task] Combination "
				+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
				sb, 5, "catTitle");
			tr2(sb);
			// Keys that are null or only whitespace are skipped, so their sums never appear in
			// these breakdowns.
			foreach (string key in p_ric.totalPerProjectNameCodeAndTask.Keys) 
			{
				if (key != null && key.Trim().Length > 0) 
				{
					tr(sb);
					writeBlankTD(sb, false, 3);
					// Each key is encoded before output because it is built from user-entered
					// project, code and task text.
					writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
					// Blank lead cells span three columns, so the label and value sit in the last
					// two columns, under Notes and Amount.
					writeTD(p_ric.totalPerProjectNameCodeAndTask.getSum(key).ToString("n2"), sb, "catValue", HorizontalAlignment.Right);
					tr2(sb);
				}
			}
			//detail by cost
			if (p_ric.showCosts) 
			{
				tr(sb);
				writeTD("Total Associated Costs For Each Project/Customer [Code/Task] Combination "
					+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
					sb, 5, "catTitle");
				tr2(sb);

				foreach (string key in p_ric.costTotalPerProjectNameCodeAndTask.Keys) 
				{
					if (key != null && key.Trim().Length > 0) 
					{
						tr(sb);
						writeBlankTD(sb, false, 3);
						writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
						writeTD(p_ric.costTotalPerProjectNameCodeAndTask.getSum(key).ToString("C"), sb, "catValue", HorizontalAlignment.Right);
						tr2(sb);
					}
				}
			}
			#endregion

			#region write Total Hours for the Project/Customer Name/Code combinations
			// Two spacer rows separate each breakdown section from the previous one.
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			tr(sb);
			writeTD("Total Hours For Each Project/Customer [Code] Combination "
				+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
				sb, 5, "catTitle");
			tr2(sb);
			foreach (string key in p_ric.totalPerProjectNameAndCode.Keys) 
			{
				if (key != null && key.Trim().Length > 0) 
				{
					tr(sb);
					writeBlankTD(sb, false, 3);
					writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
					writeTD(p_ric.totalPerProjectNameAndCode.getSum(key).ToString("n2"), sb, "catValue", HorizontalAlignment.Right);
					tr2(sb);
				}
			}
			//detail by cost
			if (p_ric.showCosts) 
			{
				tr(sb);
				writeTD("Total Associated Costs For Each Project/Customer [Code] Combination "
					+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
					sb, 5, "catTitle");
				tr2(sb);

				foreach (string key in p_ric.costTotalPerProjectNameAndCode.Keys) 
				{
					if (key != null && key.Trim().Length > 0) 
					{
						tr(sb);
						writeBlankTD(sb, false, 3);
						writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
						writeTD(p_ric.costTotalPerProjectNameAndCode.getSum(key).ToString("C"), sb, "catValue", HorizontalAlignment.Right);
						tr2(sb);
					}
				}
			}
			#endregion

			#region write Total Hours for the Project/Customer Name combinations
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			tr(sb);
			writeTD("Total Hours For Each Project/Customer "
				+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
				sb, 5, "catTitle");
			tr2(sb);
			foreach (string key in p_ric.totalPerProjectName.Keys) 
			{
				if (key != null && key.Trim().Length > 0) 
				{
					tr(sb);
					writeBlankTD(sb, false, 3);
					writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
					writeTD(p_ric.totalPerProjectName.getSum(key).ToString("n2"), sb, "catValue", HorizontalAlignment.Right);
					tr2(sb);
				}
			}
			//detail by cost
			if (p_ric.showCosts) 
			{
				tr(sb);
				writeTD("Total Associated Costs For Each Project/Customer "
					+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
					sb, 5, "catTitle");
				tr2(sb);

				foreach (string key in p_ric.costTotalPerProjectName.Keys) 
				{
					if (key != null && key.Trim().Length > 0) 
					{
						tr(sb);
						writeBlankTD(sb, false, 3);
						writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
						writeTD(p_ric.costTotalPerProjectName.getSum(key).ToString("C"), sb, "catValue", HorizontalAlignment.Right);
						tr2(sb);
					}
				}
			}
			#endregion

			#region write Total Hours for Project/Customer Code combinations
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			tr(sb);
			writeBlankTD(sb, false, 5);
			tr2(sb);
			tr(sb);
			writeTD("Totals Hours For Each Code "
				+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
				sb, 5, "catTitle");
			tr2(sb);
			foreach (string key in p_ric.totalPerProjectCode.Keys) 
			{
				if (key != null && key.Trim().Length > 0) 
				{
					tr(sb);
					writeBlankTD(sb, false, 3);
					writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
					writeTD(p_ric.totalPerProjectCode.getSum(key).ToString("n2"), sb, "catValue", HorizontalAlignment.Right);
					tr2(sb);
				}
			}
			if (p_ric.showCosts) 
			{
				tr(sb);
				writeTD("Total Associated Costs For Each Code "
					+ p_ric.beginDate.ToShortDateString()+" to "+p_ric.endDate.ToShortDateString(),
					sb, 5, "catTitle");
				tr2(sb);

				foreach (string key in p_ric.costTotalPerProjectCode.Keys) 
				{
					if (key != null && key.Trim().Length > 0) 
					{
						tr(sb);
						writeBlankTD(sb, false, 3);
						writeTD(WebUtility.HtmlEncode(key), sb, "catValue");
						writeTD(p_ric.costTotalPerProjectCode.getSum(key).ToString("C"), sb, "catValue", HorizontalAlignment.Right);
						tr2(sb);
					}
				}
			}		
			#endregion
			
		}//end buildContent

		/// <summary>
		/// Only TABLE and HTML are closed here; DIV is already closed in writeDocBegin, and BODY
		/// stays open for the browser to close.
		/// </summary>
		private void writeEndTags(StringBuilder sb) 
		{
			sb.Append("</TABLE>");
			sb.Append("</HTML>");
		}

		/// <summary>
		/// Append Environment.NewLine to the StringBuilder.
		/// </summary>
		/// <param name="sb">StringBuilder object in which text will be appended.</param>
		private void nl(StringBuilder sb) 
		{
			sb.Append(Environment.NewLine);
		}

		/// <summary>
		/// Write an html <TD> tag with parameters to the StringBuilder. (Overload one of 4.)
		/// </summary>
		///<remarks>
		/// The key pieces of information include the column span, the css class and the alignment
		/// of the text in the table cell.
		/// </remarks>
		/// <param name="text">The text to be written inside the TD tag.</param>
		/// <param name="sb">The StringBuilder object that building the html contents.</param>
		/// <param name="colSpan">The number of columns that the cell will span in the row.</param>
		/// <param name="cssClass">CSS Class for table cell.</param>
		/// <param name="align">Horizontal alignment of text in cell.</param>
		private void writeTD(string text, StringBuilder sb, int colSpan, string cssClass, HorizontalAlignment align) 
		{
			// The base overload that all other writeTD forms call. The text is written as given,
			// so callers must encode any user text first.
			sb.Append("<TD "); 
			switch (align) 
			{
				case HorizontalAlignment.Center:
					sb.Append("align=center");
					break;
				case HorizontalAlignment.Right:
					sb.Append("align=right");
					break;
				default:
					sb.Append("align=left");
					break;
			}
			// A colspan of 1 or less is left out, since HTML treats a missing colspan as 1.
			if (colSpan > 1) 
			{
				sb.Append(" colspan=");
				sb.Append(colSpan);
			}
			if (cssClass != null && cssClass.Length > 0) 
			{
				sb.Append(" class=");
				sb.Append("'");
				sb.Append(cssClass);
				sb.Append("'");
			}
			sb.Append(">");
			sb.Append(text);
			sb.Append("</TD>");
			nl(sb);
		}//end writeTD(5)

		/// <summary>
		/// Write an html <TD> tag with parameters to the StringBuilder. (Overload two of 4.)
		/// </summary>
		///<remarks>
		/// The key pieces of information include the column span, the css class and the alignment
		/// of the text in the table cell.
		/// </remarks>
		/// <param name="text">The text to be written inside the TD tag.</param>
		/// <param name="sb">The StringBuilder object that building the html contents.</param>
		/// <param name="colSpan">The number of columns that the cell will span in the row.</param>
		/// <param name="align">Horizontal alignment of text in cell.</param>
		private void writeTD(string text, StringBuilder sb, int colSpan, HorizontalAlignment align) 
		{
			writeTD(text, sb, colSpan, null, align);
		}//end writeTD(4)

		/// <summary>
		/// Write an html <TD> tag with parameters to the StringBuilder. (Overload three of 4.)
		/// </summary>
		///<remarks>
		/// The key pieces of information include the column span, the css class and the alignment
		/// of the text in the table cell.
		/// </remarks>
		/// <param name="text">The text to be written inside the TD tag.</param>
		/// <param name="sb">The StringBuilder object that building the html contents.</param>
		/// <param name="colSpan">The number of columns that the cell will span in the row.</param>
		/// <param name="cssClass">CSS Class for table cell.</param>		
		private void writeTD(string text, StringBuilder sb, int colSpan, string cssClass) 
		{
			writeTD(text, sb, colSpan, cssClass, HorizontalAlignment.Left);
		}//end writeTD(3)

		/// <summary>
		/// Write an html <TD> tag with parameters to the StringBuilder. (Overload four of 4.)
		/// </summary>
		///<remarks>
		/// The key pieces of information include the column span, the css class and the alignment
		/// of the text in the table cell.
		/// </remarks>
		/// <param name="text">The text to be written inside the TD tag.</param>
		/// <param name="sb">The StringBuilder object that building the html contents.</param>
		/// <param name="align">Horizontal alignment of text in cell.</param>
		private void writeTD(string text, StringBuilder sb, HorizontalAlignment align) 
		{
			writeTD(text, sb, 1, null, align);
		}//end writeTD(2)

		/// <summary>
		/// Shortcut method to write <TD> tag with no column span or alignment.
		/// </summary>
		/// <param name="text">Text to be written inside the TD tags.</param>
		/// <param name="sb">StringBuilder object to which the text will be written</param>
		/// <param name="cssClass">CSS Class for table cell.</param>
		private void writeTD(string text, StringBuilder sb, string cssClass) 
		{ 
			writeTD(text, sb, 1, cssClass, HorizontalAlignment.Left);
		}

		/// <summary>
		/// Shortcut method to write <TD> tag with css class and alignment, but no column span.
		/// </summary>
		/// <param name="text">Text to be displayed in the html cell.</param>
		/// <param name="sb">StringBuilder object that will recieve the appended html.</param>
		/// <param name="cssClass">CSS Class for table</param>
		/// <param name="align">Horizontal alignment of text in cell.</param>
		private void writeTD(string text, StringBuilder sb, string cssClass, HorizontalAlignment align) 
		{
			writeTD(text, sb, 1, cssClass, align);
		}//end writeTD(4)

		/// <summary>
		/// Write an html <TD> tag with parameters to the StringBuilder.
		/// Use only the colSpan parameter.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="sb"></param>
		/// <param name="colSpan"></param>
		private void writeTD(string text, StringBuilder sb, int colSpan) 
		{
			writeTD(text, sb, colSpan, null, HorizontalAlignment.Left);
		}//end writeTD(2)

		/// <summary>
		/// Write a normal TD cell with normal alignment.
		/// (overload 1 of 1)
		/// </summary>
		/// <param name="text">Text to be written in the cell.</param>
		/// <param name="sb">StringBuilder object that will receive the appended html.</param>
		private void writeTD(string text, StringBuilder sb) 
		{
			writeTD(text, sb, 1, null, HorizontalAlignment.Left);
		}

		/// <summary>
		/// Write a blank TD. (Overload Two of 3)
		/// </summary>
		/// <param name="sb">StringBuilder object to receive text.</param>
		/// <param name="colSpan">Column Span for TD.</param>
		/// <param name="cssClass">CSS Class for TD.</param>
		private void writeBlankTD(StringBuilder sb, int colSpan, string cssClass) 
		{
			// Unlike writeTD, no newline is added after the cell, so blank cells run on the same
			// line as the next cell; browsers ignore that whitespace.
			sb.Append("<TD");
			if (colSpan > 1) 
			{
				sb.Append(" colspan='");
				sb.Append(colSpan.ToString());
				sb.Append("'");
			}

			if (cssClass != null && cssClass.Trim().Length > 0) 
			{
				sb.Append(" class='"+cssClass+"' ");
			}
			sb.Append(">");
			sb.Append("&nbsp;");
			sb.Append("</TD>");
		}//end writeBlankTD(3)

		/// <summary>
		/// Write a blank TD. (Overload One of 3)
		/// </summary>
		/// <param name="sb">StringBuilder to which TD will be appended.</param>
		/// <param name="showBorder">True to class 'border', otherwise class will be 'noborder'.</param>
		private void writeBlankTD(StringBuilder sb, bool showBorder) 
		{
			// A one-column blank cell that takes the border or noborder class.
			writeBlankTD(sb, showBorder, 1);
		}//end writeBlankTD(2)

		/// <summary>
		/// Write a blank TD. (Overload Three of 3)
		/// </summary>
		/// <param name="sb">StringBuilder object to receive text.</param>
		/// <param name="showBorder">True to class 'border', otherwise class will be 'noborder'.</param>
		/// <param name="colSpan">Column Span for TD.</param>
		private void writeBlankTD(StringBuilder sb, bool showBorder, int colSpan) 
		{
			sb.Append("<TD");
			if (colSpan > 1) 
			{
				sb.Append(" colspan='");
				sb.Append(colSpan.ToString());
				sb.Append("'");
			}
			if (showBorder) 
			{
				sb.Append(" class='border'");
			}
			else 
			{
				sb.Append(" class='noborder'");
			}
			sb.Append(">");
			sb.Append("&nbsp;");
			sb.Append("</TD>");
		}//end writeBlankTD(3)

		/// <summary>
		/// Write the starting tag for an html Table Row <TR>
		/// </summary>
		/// <param name="sb">StringBuilder object that holds table content.</param>
		private void tr(StringBuilder sb) 
		{
			sb.Append("<TR>");
			nl(sb);
		}

		/// <summary>
		/// Write the closing tag for the html Table Row <TR>.
		/// </summary>
		/// <param name="sb">StringBuilder object that holds table content.</param>
		private void tr2(StringBuilder sb) 
		{
			sb.Append("</TR>");
			nl(sb);
		}
		
		/// <summary>
		/// Write the text in StringBuilder object <paramref name="sb"/> to the
		/// file located at <paramref name="filePath"/>.
		/// </summary>
		/// <param name="sb">StringBuilder object whose text is to be written.</param>
		/// <param name="filePath">Path and filename to which StringBuilder text will be written.</param>
		/// <returns>True if write is successful, otherwise false.</returns>
		private bool writeFileToDisk(StringBuilder sb, string filePath) 
		{
			try 
			{
				// CreateText overwrites or creates the file as UTF-8; if the target folder is
				// missing it throws, and that lands in the catch below.
				using (StreamWriter sw = File.CreateText(filePath)) 
				{
					sw.WriteLine(sb.ToString());
					sw.Close();
					// Returning inside the using block still disposes the writer before the method
					// returns.
					return true;
				}
			}
			catch (Exception) 
			{
				Logger.getInstance().logMsg("Error writing report file to disk.");
				string msg = "Could not create report. Please check to make\n"
					+"sure that "+filePath+"\n"
					+"is not open in another window or write-protected.";
				MessageBox.Show(msg,"Error Creating Report",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
			}
		}
		#region Event Handlers

		private void ReportHTML_SizeChanged(object sender, System.EventArgs e)
		{
			// The offsets 40 and 125 are fixed margins.
			webBrowser1.Width = this.Width-40;
			webBrowser1.Height = this.Height-125;
			this.Refresh();
		}


		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are told apart by tooltip prefix, so changing a ToolTipText changes which
			// action a button triggers.
			if (e.Button.ToolTipText.ToLower().StartsWith("print")) 
			{
				webBrowser1.ShowPrintDialog();
			}
			if (e.Button.ToolTipText.ToLower().StartsWith("close")) {
				Close();
			}
			if (e.Button.ToolTipText.ToLower().StartsWith("save")) {
				webBrowser1.ShowSaveAsDialog();
			}
		}
		
		/// <summary>
		/// If system is shutting down, dispose this report window.
		/// </summary>
		private void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e) 
		{
			// Only this window is disposed here; the session-ending event args are left untouched,
			// so logoff is not cancelled.
			Logger.getInstance().logMsg("System shutting down.  LogIt! closing.");
			this.Dispose();
		}
		#endregion
	}
}
