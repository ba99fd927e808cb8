/*
 * xUnit tests that drive the Log window and the Cost dialog through their controls inside Gui.run,
 * starting each from fresh data. Rows are added with the Add button and filled directly. Saves go
 * through clickSave so that the hours box loses focus first. Results are read back from the data
 * file and from the controls' state.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LogIt.Tests
{
    public class LogTests
    {
        static Log showLog()
        {
            Log log = new Log(LogIt.instance());
            log.Show();
            return log;
        }

        static ctlLogEntry addRow(Log log, string project, string code, string note, string hours)
        {
            Gui.find<Button>(log, "btnAdd").PerformClick();
            Control.ControlCollection rows = Gui.find<Panel>(log, "pnlEntries").Controls;
            // The row just added is taken to be the panel's last control.
            ctlLogEntry row = (ctlLogEntry)rows[rows.Count - 1];
            row.cboProject.Text = project;
            row.cboProjCode.Text = code;
            row.txtNote.Text = note;
            row.txtHours.Text = hours;
            return row;
        }

        /// <summary>
        /// Clicking the save button first moves the focus off the hours, which checks them.
        /// </summary>
        static void clickSave(Log log, ctlLogEntry row)
        {
            Button save = Gui.find<Button>(log, "btnSave");
            row.txtHours.Focus();
            save.Focus();
            save.PerformClick();
        }

        [Fact]
        public void logsEntryWithCost()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                Log log = showLog();
                ctlLogEntry row = addRow(log, "Acme", "DEV", "design review", "1:30");
                // The handler is registered before the $ button is clicked, so it is ready when
                // the Cost dialog opens.
                Gui.whenOpen(f => f is Cost, f =>
                {
                    Gui.find<TextBox>(f, "txtCost").Text = "12.50";
                    Gui.find<TextBox>(f, "txtCostNotes").Text = "parking";
                    Gui.find<Button>(f, "btnOK").PerformClick();
                });
                Gui.find<Button>(row, "btnCost").PerformClick();

                clickSave(log, row);

                string[] lines = File.ReadAllLines(Gui.dataFile(dir));
                Assert.Single(lines);
                // The first 20 characters of the line are dropped and the rest is split on '~'.
                // "1:30" is stored as 1.5, the empty task as "_Default", and the cost keeps its
                // typed form "12.50".
                Assert.Equal(new string[] { "1.5", "Acme", "DEV", "_Default", "design review", "12.50", "parking" },
                    lines[0].Substring(20).Split('~'));
                Assert.False(log.Visible);
                // After a save the window hides but keeps the row, clearing only its hours.
                Assert.Contains(row, Gui.find<Panel>(log, "pnlEntries").Controls.Cast<Control>());
                Assert.Equal(new string[] { "Acme", "DEV", "design review", "" },
                    new string[] { row.cboProject.Text, row.cboProjCode.Text, row.txtNote.Text, row.txtHours.Text });

                // Back from the tray, the help still shows over its picture.
                log.Show();
                // OnMouseEnter is protected, so reflection raises it in place of the mouse
                // entering the picture.
                typeof(Control).GetMethod("OnMouseEnter", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Gui.find<PictureBox>(log, "pictureBox1"), new object[] { EventArgs.Empty });
                Assert.True(Gui.find<Label>(log, "lblHelp").Visible);
            });
        }

        [Fact]
        public void blankNoteBlocksWholeSave()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                Log log = showLog();
                addRow(log, "Acme", "DEV", "design review", "1");
                // A note of one space counts as blank, and the valid first row is not written
                // either.
                ctlLogEntry blank = addRow(log, "Acme", "DEV", " ", "2");

                clickSave(log, blank);

                Assert.False(File.Exists(Gui.dataFile(dir)));
                Assert.Equal("Notes cannot be blank.", blank.errorProvider3.GetError(blank.txtNote));
                Assert.True(log.Visible);
            });
        }

        [Fact]
        public void costDialogRefusesBadAmount()
        {
            Gui.run(() =>
            {
                Gui.freshData();
                ctlLogEntry row = addRow(showLog(), "Acme", "DEV", "design review", "1");
                // The dialog is built directly on the row rather than through its $ button.
                Cost cost = new Cost(row);
                cost.Show();
                foreach (string bad in new string[] { "lots", "-1" })
                {
                    Gui.find<TextBox>(cost, "txtCost").Text = bad;
                    // answerMessage is called again before each click, and the returned function
                    // gives the text of the message box that click showed.
                    Func<string> message = Gui.answerMessage("Associated Cost");
                    Gui.find<Button>(cost, "btnOK").PerformClick();
                    Assert.Equal("The amount must be a number of 0 or more.", message());
                    Assert.True(cost.Visible);
                    // Neither "lots" nor "-1" reaches the row, whose cost stays at 0.
                    Assert.Equal(0m, row.cost);
                }
            });
        }
    }
}
