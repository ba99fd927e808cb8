/*
 * Tests the Modify window, which edits the entries of one day. modifyDay writes four entries over
 * three days, opens EditDate, picks March 2 and clicks Edit. Edit closes EditDate and leaves
 * exactly one LogIt_Modify form, with a row control for each of that day's two entries. The tests
 * then check the running total label, and check that saving rewrites only that day while entries
 * on other days stay as they were.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LogIt.Tests
{
    public class ModifyTests
    {
        /// <summary>
        /// Two entries fall on March 2, with one on each side of it, so a save that dropped or
        /// changed other days would show in the file.
        /// </summary>
        static readonly string[] entries = {
            "2026-03-01 09:00:00~1~Acme~DEV~Design~day before~0~ ",
            "2026-03-02 09:00:00~1~Acme~DEV~Design~first~2.50~taxi",
            "2026-03-02 13:00:00~2~Beta~OPS~Support~second~0~ ",
            "2026-03-03 09:00:00~4~Beta~OPS~Support~day after~0~ " };

        /// <summary>
        /// Opens the day's entries through EditDate, as the Modify menu does.
        /// </summary>
        static LogIt_Modify modifyDay(string dir)
        {
            File.WriteAllLines(Gui.dataFile(dir), entries);
            EditDate edit = new EditDate(LogIt.instance());
            edit.Show();
            Gui.find<MonthCalendar>(edit, "calEdit").SetDate(new DateTime(2026, 3, 2));
            Gui.find<Button>(edit, "btnEdit").PerformClick();
            Assert.True(edit.IsDisposed);
            // Single throws when no Modify form, or more than one, is open.
            return Application.OpenForms.OfType<LogIt_Modify>().Single();
        }

        static ctlLogEntry[] rows(LogIt_Modify modify)
        {
            return Gui.find<Panel>(modify, "pnlEntries").Controls.Cast<ctlLogEntry>().ToArray();
        }

        [Fact]
        public void editsOneDayAndKeepsTheOthers()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                LogIt_Modify modify = modifyDay(dir);
                Label total = Gui.find<Label>(modify, "lblTotalHours");
                ctlLogEntry[] shown = rows(modify);
                Assert.Equal(new string[] { "Acme", "DEV", "Design", "first", "1", "2026-03-02 09:00:00" },
                    new string[] { shown[0].cboProject.Text, shown[0].cboProjCode.Text, shown[0].cboTasks.Text, shown[0].txtNote.Text, shown[0].txtHours.Text, shown[0].txtDateTimeHidden.Text });
                Assert.Equal(new object[] { 2.50m, "taxi" }, new object[] { shown[0].cost, shown[0].cost_notes });
                // The label is the sum of the shown rows, 1 + 2 = 3.00.
                Assert.Equal("Total Hours: 3.00", total.Text);

                shown[0].txtHours.Text = "1.5";
                // Changing the text updates the total at once, before any save: 1.5 + 2 = 3.50.
                Assert.Equal("Total Hours: 3.50", total.Text);
                Gui.find<Button>(shown[1], "btnDelete").PerformClick();
                Assert.Equal("Total Hours: 1.50", total.Text);
                Gui.find<Button>(modify, "btnSave").PerformClick();

                Assert.True(modify.IsDisposed);
                // The first row keeps its cost 2.50 and note "taxi" through the save, and the
                // deleted Beta row is gone.
                Assert.Equal(new string[] { entries[0], "2026-03-02 09:00:00~1.5~Acme~DEV~Design~first~2.50~taxi", entries[3] },
                    File.ReadAllLines(Gui.dataFile(dir)));
            });
        }

        [Fact]
        public void rowFailingChecksLeavesFileAsItWas()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                LogIt_Modify modify = modifyDay(dir);
                ctlLogEntry[] shown = rows(modify);
                shown[0].txtHours.Text = "3";
                // The first row's change is valid; only the second row breaks a check.
                shown[1].cboProjCode.Text = "";

                Gui.find<Button>(modify, "btnSave").PerformClick();

                Assert.Equal("Code cannot be blank.", shown[1].errorProvider2.GetError(shown[1].cboProjCode));
                Assert.True(modify.Visible);
                // The valid change to the first row is not written either, so a save writes all
                // rows or none.
                Assert.Equal(entries, File.ReadAllLines(Gui.dataFile(dir)));
            });
        }
    }
}
