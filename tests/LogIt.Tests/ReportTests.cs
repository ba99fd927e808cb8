/*
 * Tests reporting. ReportItemColl merges entries that share a day, project, code and task, and
 * sums their hours and costs. The ReportDates form fills a list view with those items and writes
 * an HTML report to the local application data folder. writeEntries supplies a fresh data folder
 * through Gui.freshData, and each test builds its report from that data.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace LogIt.Tests
{
    public class ReportTests
    {
        static readonly DateTime day1 = new DateTime(2026, 3, 2), day2 = new DateTime(2026, 3, 3);

        /// <summary>
        /// March 2 has three Acme/DEV/Design entries (1, 0.5 and 0.25 hours) and one Beta entry of
        /// 2 hours; March 3 has one Acme entry of 1.25.
        /// </summary>
        static void writeEntries()
        {
            File.WriteAllLines(Gui.dataFile(Gui.freshData()), new string[] {
                "2026-03-02 09:00:00~1~Acme~DEV~Design~mockups~2.50~taxi",
                "2026-03-02 11:00:00~0.5~Acme~DEV~Design~mockups~3~ ",
                "2026-03-02 12:00:00~0.25~Acme~DEV~Design~review~0~ ",
                "2026-03-02 14:00:00~2~Beta~OPS~Support~pager~0~ ",
                "2026-03-03 09:00:00~1.25~Acme~DEV~Design~mockups~0~ " });
        }

        /// <summary>
        /// The text of the report cell that follows the cell ending in label.
        /// </summary>
        static string cellAfter(string report, string label)
        {
            // Finds the label, its closing TD, then the next TD with any attributes, and captures
            // that cell's text. When there is no match, Groups[1].Value is an empty string.
            return Regex.Match(report, Regex.Escape(label) + @"</TD>\s*<TD[^>]*>([^<]*)</TD>").Groups[1].Value;
        }

        [Fact]
        public void mergesEntriesOfOneDayProjectCodeAndTask()
        {
            Gui.run(() =>
            {
                writeEntries();

                ReportItemColl ric = new ReportItemColl(day1, day2, true, "...All Projects");

                // The three Acme entries on March 2 merge into one item, leaving that item, the
                // Beta item and the March 3 item.
                Assert.Equal(3, ric.Count);
                ReportItem merged = (ReportItem)ric[0];
                // Hours are 1 + 0.5 + 0.25 = 1.75 and cost is 2.50 + 3 = 5.50. Repeated notes
                // appear once, while each costed entry adds a bracket of its cost note and cost;
                // the second note is a single space.
                Assert.Equal(new object[] { day1, "Acme", "DEV", "Design", 1.75f, 5.50m, "mockups / review", "[taxi(2.50)][ (3)]" },
                    new object[] { merged.date, merged.projectName, merged.projectCode, merged.task, merged.hours, merged.cost, merged.annotationsummary, merged.cost_summary });
                // The March 3 item comes last, so items are in date order.
                Assert.Equal(new object[] { day2, "Acme", 1.25f }, new object[] { ((ReportItem)ric[2]).date, ((ReportItem)ric[2]).projectName, ((ReportItem)ric[2]).hours });
                // Acme's total over both days is 1.75 + 1.25 = 3.
                Assert.Equal(3f, ric.totalPerProjectName.getSum("Acme"));
                Assert.Equal(5.50m, ric.costTotalPerProjectName.getSum("Acme"));

                // Naming a project keeps only that project's items.
                ReportItemColl beta = new ReportItemColl(day1, day2, false, "Beta");
                Assert.Equal(new string[] { "Beta" }, beta.Cast<ReportItem>().Select(ri => ri.projectName));
            });
        }

        [Fact]
        public void reportDatesListsRowsAndWritesReport()
        {
            Gui.run(() =>
            {
                writeEntries();
                ReportDates dates = new ReportDates();
                dates.Show();
                Gui.find<DateTimePicker>(dates, "dtpStart").Value = day1;
                Gui.find<DateTimePicker>(dates, "dtpEnd").Value = day2;
                ComboBox project = Gui.find<ComboBox>(dates, "cboProject");
                // The all-projects choice comes first, then one entry for each project name.
                Assert.Equal(new string[] { "...All Projects", "Acme", "Beta" }, project.Items.Cast<string>());
                Gui.find<CheckBox>(dates, "chkCosts").Checked = true;

                Gui.find<Button>(dates, "btnCreate").PerformClick();

                ListView rows = Gui.find<ListView>(dates, "lvReport");
                Assert.Equal(3, rows.Items.Count);
                Assert.Equal(new string[] { day1.ToShortDateString(), "Acme", "DEV", "Design", "mockups / review", "1.75" },
                    rows.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                string report = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LogIt! Time Logger", "logitReport.html"));
                // March 2 totals every project: 1 + 0.5 + 0.25 + 2 = 3.75.
                Assert.Equal("3.75", cellAfter(report, "Total Hours for " + day1.ToShortDateString()));
                Assert.Equal("1.25", cellAfter(report, "Total Hours for " + day2.ToShortDateString()));
                // The report total is 3.75 + 1.25 = 5.00.
                Assert.Equal("5.00", cellAfter(report, "Total Hours For Report"));
                // Costs are formatted with the current culture's currency format.
                Assert.Equal(5.50m.ToString("C"), cellAfter(report, "Total Associated Costs For Report"));
                Assert.Equal("2.00", cellAfter(report, "'catValue'>Beta"));

                project.SelectedItem = "Beta";
                Gui.find<Button>(dates, "btnCreate").PerformClick();
                // The second run replaces the list rather than adding to it, so only the Beta row
                // remains.
                Assert.Equal(new string[] { "Beta" }, rows.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            });
        }
    }
}
