/*
 * Tests how DataProcessor reads the data file, converts old data files and exports to CSV. Each
 * test runs on Gui's single UI thread through Gui.run, whose rethrow makes any exception fail the
 * test. Each starts with Gui.freshData, which passes the trial check, points the data folder at a
 * new empty directory and clears DataProcessor's cached instance. The next getInstance call
 * therefore reads only what the test has just written, as at a first start.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace LogIt.Tests
{
    public class DataTests
    {
        [Fact]
        public void readsOldLayoutsAndLeavesOutBadLines()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                File.WriteAllLines(Gui.dataFile(dir), new string[] {
                    "# a comment",
                    "2026-03-01 09:00:00~1.5~Acme~DEV~old five field note",
                    "2026-03-02 09:00:00~2~acme~QA~Testing~six field note",
                    "2026-03-03 09:00:00~0.5~Acme~DEV~Design~eight field note~12.50~parking",
                    "2026-03-04 09:00:00~1~Acme~DEV~seven~fields~here",
                    "2026-03-05 09:00:00~~Acme~DEV~Design~no hours~0~",
                    "2026-03-06 09:00:00~abc~Acme~DEV~Design~hours not a number~0~ " });

                LogEntryColl lec = DataProcessor.getInstance().getAllLogEntries();

                // Only the five-, six- and eight-field lines count. The comment line, the
                // seven-field line, the line with empty hours and the line with hours "abc" are
                // all left out without any error.
                Assert.Equal(3, lec.Count);
                LogEntry five = (LogEntry)lec[0], six = (LogEntry)lec[1], eight = (LogEntry)lec[2];
                // A five-field line has no task or cost, so it gets the "_Default" task, a cost of
                // 0 and cost notes of a single space.
                Assert.Equal(new object[] { "_Default", "old five field note", 0m, " " }, new object[] { five.Task, five.Annotation, five.cost, five.cost_notes });
                // In a six-field line the fifth field is the task and the sixth is the note.
                Assert.Equal(new object[] { "Testing", "six field note", 0m }, new object[] { six.Task, six.Annotation, six.cost });
                // Hours are read as a float (0.5f) and cost as a decimal (12.50m), so the
                // comparison needs those exact types.
                Assert.Equal(new object[] { 0.5f, "Design", 12.50m, "parking" }, new object[] { eight.Hours, eight.Task, eight.cost, eight.cost_notes });

                // One project per name in any case, holding every code and task logged under it.
                ProjectColl pc = DataProcessor.getProjColl(lec);
                // "Acme" and "acme" match because processLogEntry compares names in upper case.
                Assert.Single(pc);
                // DEV is logged three times but appears once, so the code collection keeps no
                // duplicates.
                Assert.Equal(new string[] { "DEV", "QA" }, (string[])((Project)pc[0]).Codes.ToArray(typeof(string)));
                Assert.Equal(new string[] { "_Default", "Design", "Testing" }, (string[])((Project)pc[0]).Tasks.ToArray(typeof(string)));
            });
        }

        [Fact]
        public void convertsOldDataFilesOnFirstStart()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                string oldFolder = Path.Combine(Application.StartupPath, "data");
                Directory.CreateDirectory(oldFolder);
                try
                {
                    File.WriteAllLines(Path.Combine(oldFolder, "log.dat"), new string[] { "2025-01-10 17:00:00~3~Acme~DEV~from log.dat" });
                    File.WriteAllLines(Path.Combine(oldFolder, "logitdata.dat"), new string[] { "2025-02-10 17:00:00~2~Beta~OPS~Support~from logitdata.dat" });

                    // Getting the instance is enough to run the conversion; nothing else is called
                    // before the file is checked.
                    DataProcessor.getInstance();

                    string[] lines = File.ReadAllLines(Gui.dataFile(dir));
                    // Both old layouts are rewritten as eight fields, in the same form as the
                    // five-field case when read.
                    Assert.Equal(new string[] {
                        "2025-01-10 17:00:00~3~Acme~DEV~_Default~from log.dat~0~ ",
                        "2025-02-10 17:00:00~2~Beta~OPS~Support~from logitdata.dat~0~ " }, lines);
                    // Each converted source leaves its own numbered marker file in the "converted"
                    // folder.
                    Assert.True(File.Exists(Path.Combine(dir, "converted", "oldDataFile1.has_been_converted")));
                    Assert.True(File.Exists(Path.Combine(dir, "converted", "oldDataFile2.has_been_converted")));
                }
                finally
                {
                    // The old folder must go even if an assertion fails, because
                    // convertsOldDataFileOfDataFolder asserts that this folder does not exist.
                    Directory.Delete(oldFolder, true);
                }
            });
        }

        /// <summary>
        /// An old data file in the data folder is converted even when the program has no data
        /// folder beside it.
        /// </summary>
        [Fact]
        public void convertsOldDataFileOfDataFolder()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                Assert.False(Directory.Exists(Path.Combine(Application.StartupPath, "data")));
                File.WriteAllLines(Path.Combine(dir, "logitdata.dat"), new string[] { "2025-02-10 17:00:00~2~Beta~OPS~Support~from the data folder" });

                DataProcessor.getInstance();

                Assert.Equal(new string[] { "2025-02-10 17:00:00~2~Beta~OPS~Support~from the data folder~0~ " }, File.ReadAllLines(Gui.dataFile(dir)));
                // This source, the data folder's own logitdata.dat, gets marker number 4 rather
                // than 2.
                Assert.True(File.Exists(Path.Combine(dir, "converted", "oldDataFile4.has_been_converted")));
            });
        }

        [Fact]
        public void exportsDateRangeToCsv()
        {
            Gui.run(() =>
            {
                string dir = Gui.freshData();
                File.WriteAllLines(Gui.dataFile(dir), new string[] {
                    "2026-03-01 09:00:00~1~Acme~DEV~Design~before~0~ ",
                    "2026-03-02 10:15:00~1.5~Acme~DEV~Design~inside~12.50~parking",
                    "2026-03-03 09:00:00~1~Acme~DEV~Design~after~0~ " });
                string csv = Path.Combine(dir, "export.csv");

                // Start and end on the same day select the whole of March 2: the 10:15 entry is
                // kept and the entries on the days before and after are dropped.
                Assert.True(DataProcessor.getInstance().ExportToCSV(new DateTime(2026, 3, 2), new DateTime(2026, 3, 2), csv));

                // Text columns are quoted, the timestamp is not, and hours and cost are written
                // with two decimals (1.5 becomes 1.50).
                Assert.Equal(new string[] {
                    "\"DateTime\",\"ProjectName\",\"Code\",\"Task\",\"Notes\",\"Hours\",\"Associated Cost\",\"Cost Notes\"",
                    "2026-03-02 10:15:00,\"Acme\",\"DEV\",\"Design\",\"inside\",1.50,12.50,\"parking\"" }, File.ReadAllLines(csv));

                // A file that another program holds open is reported as a failed export.
                using (new FileStream(csv, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // The lock uses FileShare.None, so the write cannot open the file. ExportToCSV
                    // must catch that and return false, since an exception here would fail the
                    // test through Gui.run.
                    Assert.False(DataProcessor.getInstance().ExportToCSV(new DateTime(2026, 3, 2), new DateTime(2026, 3, 2), csv));
                }
            });
        }
    }
}
