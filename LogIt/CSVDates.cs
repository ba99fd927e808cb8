/*
 * Lets the user choose a date span on two month calendars and export the log entries in it to a
 * CSV file. The Validating handlers flag the end calendar when the start date is later. Export
 * asks for a path, has the DataProcessor singleton fetch and write the entries, reports the result
 * and closes the form. The constructor hooks the session-ending event, whose handler logs and
 * closes the form; Dispose unhooks it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LogIt
{
    public partial class CSVDates : Form
    {

        #region Initialization
        /// <summary>
        /// The form subscribes to a static system event, so the process-wide event holds a
        /// reference to this form until Dispose removes the handler.
        /// </summary>
        public CSVDates()
        {
            // Dispose removes the handler with a new delegate to the same method and instance,
            // which matches this one.
            Microsoft.Win32.SystemEvents.SessionEnding += new Microsoft.Win32.SessionEndingEventHandler( SystemEvents_SessionEnding );
            InitializeComponent();
        }
        #endregion

        #region Event Handlers
        private void CSVDates_Load( object sender, EventArgs e )
        {
            // Set at load time, so this text overwrites whatever the designer assigned to
            // txtDescription from the resource file.
            this.txtDescription.Text = "This will export all the log entries in the date span selected to "
                + "a comma separated values file.  The first line in the resulting CSV file will be the column "
                + "names.  All text values will be double quoted in the file.";
        }

        private void btnCancel_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        private void btnExport_Click( object sender, EventArgs e )
        {
            saveFileDialog1.Title = "Export Dates";
            saveFileDialog1.FileName = "LogitExport.csv";
            saveFileDialog1.DefaultExt = ".csv";
            saveFileDialog1.Filter = "Comma Separated Value files|*.csv";

            bool output = false;
            // If the user cancels the dialog, nothing is fetched or written and no message
            // appears, but the form still closes below.
            DialogResult res = saveFileDialog1.ShowDialog();
            if ( res == DialogResult.OK )
            {
                LogEntryColl leCSV = DataProcessor.getInstance().getLogEntryColl( this.calStartExp.SelectionStart, this.calEndExp.SelectionStart );
                output = DataProcessor.getInstance().ExportToCSV( leCSV, saveFileDialog1.FileName );
                if ( output == true )
                {
                    MessageBox.Show( "Export file successfully created." );
                }
                else
                {
                    MessageBox.Show( "Export failed.  Please look at the logit_log.txt file in \n\t "
                        + System.IO.Path.GetDirectoryName( Application.ExecutablePath ) );
                }
            }
            // Runs after a success, a failure or a cancelled dialog alike, so every Export click
            // ends the form.
            this.Close();
        }
        /// <summary>
        /// Setting Cancel keeps focus on the calendar while the start is later, e.g. start on day
        /// 10 and end on day 5; an empty string clears the error icon.
        /// </summary>
        private void calEndExp_Validating( object sender, CancelEventArgs e )
        {
            if ( calStartExp.SelectionStart > calEndExp.SelectionStart )
            {
                this.errorProvider1.SetError( this.calEndExp, "End date cannot be before start date" );
                e.Cancel = true;
            }
            else
            {
                this.errorProvider1.SetError( this.calEndExp, "" );
            }
        }

        /// <summary>
        /// Same check when leaving the start calendar; both handlers place the error on the end
        /// calendar, so one icon reflects the pair.
        /// </summary>
        private void calStartExp_Validating( object sender, CancelEventArgs e )
        {
            if ( calStartExp.SelectionStart > calEndExp.SelectionStart )
            {
                this.errorProvider1.SetError( this.calEndExp, "End date cannot be before start date" );
                e.Cancel = true;
            }
            else
            {
                this.errorProvider1.SetError( this.calEndExp, "" );
            }
        }
        private void SystemEvents_SessionEnding( object sender, Microsoft.Win32.SessionEndingEventArgs e )
        {
            Logger.getInstance().logMsg( "System shutting down.  LogIt! closing." );
            Close();
            this.Dispose();
        }
        #endregion
    }
}
