/*
 * Stores time-log entries as '~'-separated lines in one data file under the user's local
 * application data folder, and answers queries by rereading and filtering that file. Building the
 * single instance first runs checkDataFile, which sets the shared static paths and converts older
 * files when the data file is missing. It then fills the static list of recent entries. Saves go
 * through writeLogEntriesToFile: it rolls the backups, appends new entries stamped now (splitting
 * any that cross midnight) or rewrites an edited full set, then refreshes the recent list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;


namespace LogIt
{
    public class DataProcessor
    {
        /// <summary>
        /// Set true by every save that gets past the delete step, including the save run during
        /// data conversion at startup; nothing in this class resets it.
        /// </summary>
        private static bool p_loggedOnce = false;
        /// <summary>
        /// Starts at class load time and moves to the current time only when new entries are saved,
        /// not when edited entries are rewritten.
        /// </summary>
        private static DateTime p_lastEntryTime = DateTime.Now;

        /// <summary>
        /// Created on the first getInstance call; its constructor reads the data file, so the first
        /// call does file work.
        /// </summary>
        private static DataProcessor instance = null;
        /// <summary>
        /// Cleared and refilled in place by populateActiveLogEntries, so a reference obtained from
        /// activeLogEntries sees later refreshes.
        /// </summary>
        private static LogEntryColl p_activeLogEntries = new LogEntryColl();

        /// <summary>
        /// Both paths stay null until checkDataFile runs in the constructor; every file method
        /// reads them after that.
        /// </summary>
        private static string dataDir = null;
        private static string dataFileFullPath = null;
        /// <summary>
        /// Window for the active list, measured back from the current moment including the time of
        /// day.
        /// </summary>
        private static Int32 daysToLookBackForActive = 90;
        /// <summary>
        /// Null until the first save of new entries; rewrites of edited entries do not replace it.
        /// </summary>
        private static LogEntryColl p_lastLogEntries = null;
        
        /// <summary>
        /// Private, so getInstance is the only way to get an instance and init runs once.
        /// </summary>
        private DataProcessor() 
        {
            init();
        }

        public static DataProcessor getInstance()
        {
            if (instance == null)
            {
                instance = new DataProcessor();
            }
            return instance;

        }
          
        public LogEntryColl lastLogEntries { get { return p_lastLogEntries; } }

        public static DateTime lastEntryTime { get { return p_lastEntryTime; } set { p_lastEntryTime = value; } }
        
        public static bool loggedOnce { get { return p_loggedOnce; } set { p_loggedOnce = value; } }

        public LogEntryColl activeLogEntries { get { return p_activeLogEntries; } }
       
       
        /// <summary>
        /// Per-instance value that is only stored and returned through editDateTime; it starts at
        /// the instance's creation time.
        /// </summary>
        private DateTime p_editDateTime = DateTime.Now;

        /// <summary>
        /// Feeds each entry to processLogEntry on a fresh collection and then sorts it. An empty
        /// input yields an empty collection, and each call returns a new collection.
        /// </summary>
        public static ProjectColl getProjColl(LogEntryColl lec)
        {
                        
            ProjectColl pc = new ProjectColl();

            foreach (LogEntry le in lec)
            {
                pc.processLogEntry(le);
            }

            pc.Sort();

            return pc;
        }
        
        /// <summary>
        /// Uses the in-memory active list rather than rereading the file, so it reflects the file
        /// as of the last populateActiveLogEntries call.
        /// </summary>
        public ProjectColl getActiveProjects()
        {
            return getProjColl(p_activeLogEntries);
        }

        /// <summary>
        /// Entries from begDate's day through endDate's day, read fresh from the file and turned
        /// into a project collection.
        /// </summary>
        public ProjectColl getProjColl(DateTime begDate, DateTime endDate)
        {
            LogEntryColl lec = getLogEntryColl(begDate, endDate);
            return getProjColl(lec);
        }

        /// <summary>
        /// Rereads and parses the whole data file on every call; a missing file yields an empty
        /// collection.
        /// </summary>
        public LogEntryColl getAllLogEntries()
        {
            return getAllLogEntriesFromDataFile(dataFileFullPath);            
        }

        /// <summary>
        /// Both ends are whole calendar days: the lower bound is the midnight that starts begDate
        /// and the upper bound is the midnight after endDate. An endDate at any time still includes
        /// entries up to 23:59:59 that day, and a begDate at 15:00 still includes an entry logged
        /// at 08:00 on the same day.
        /// </summary>
        public LogEntryColl getLogEntryColl(DateTime begDate, DateTime endDate)
        {                  
            LogEntryColl sublec = new LogEntryColl();
            foreach (LogEntry le in getAllLogEntries())
            {
                if (le.isValid && le.TimeLogged >= begDate.Date && le.TimeLogged < endDate.AddDays(1).Date)
                {
                    sublec.Add(le);
                }
            }

            return sublec;
        }

        /// <summary>
        /// Uses the same day bounds as the two-date overload. The project match is exact and
        /// case-sensitive, unlike the trimmed case-insensitive match in getCodes and getTasks.
        /// </summary>
        public LogEntryColl getLogEntryColl(DateTime begDate, DateTime endDate, string projectName)
        {
            LogEntryColl sublec = new LogEntryColl();
            foreach (LogEntry le in getAllLogEntries())
            {
                if (le.isValid && le.TimeLogged >= begDate.Date && le.TimeLogged < endDate.AddDays(1).Date && le.ProjectName.Equals(projectName))
                {
                    sublec.Add(le);
                }
            }

            return sublec;
        }

        /// <summary>
        /// Keeps entries before the midnight that starts exclDate's day, and entries at or after
        /// the next midnight. Together with getLogEntryCollForOneDate it splits one source around
        /// that day.
        /// </summary>
        private LogEntryColl getLogEntryCollExcludingDate(DateTime exclDate, LogEntryColl lecSource)
        {
            LogEntryColl sublec = new LogEntryColl();

            foreach (LogEntry le in lecSource)
            {
                if ((le.isValid && le.TimeLogged < exclDate.Date) || le.TimeLogged >= exclDate.AddDays(1).Date)
                {
                    sublec.Add(le);
                }
            }

            return sublec;
        }

        /// <summary>
        /// Entries from the midnight that starts oneDate's day up to, but not including, the next
        /// midnight.
        /// </summary>
        private LogEntryColl getLogEntryCollForOneDate(DateTime oneDate, LogEntryColl lecSource)
        {
            LogEntryColl sublec = new LogEntryColl();
            foreach (LogEntry le in lecSource)
            {
                if (le.isValid && le.TimeLogged >= oneDate.Date && le.TimeLogged < oneDate.AddDays(1).Date)
                {
                    sublec.Add(le);
                }
            }
            return sublec;
        }

        /// <summary>
        /// Both halves come from one read of the file, so element 0 (all other days) and element 1
        /// (that day) together hold the whole snapshot. writeModifiedLogEntriesToFile deletes the
        /// file before writing, so it needs such a complete merged set.
        /// </summary>
        public LogEntryColl[] getEditLogEntrySet(DateTime dat)
        {
            LogEntryColl[] ret = new LogEntryColl[2];
            LogEntryColl lecFromFile = getAllLogEntriesFromDataFile(dataFileFullPath);             
            ret[0] = getLogEntryCollExcludingDate(dat, lecFromFile);
            ret[1] = getLogEntryCollForOneDate(dat, lecFromFile);

            return ret;
        }

        /// <summary>
        /// checkDataFile must come first: it sets dataFileFullPath, which populateActiveLogEntries
        /// reads, and it may create the data file by conversion.
        /// </summary>
        private void init()
        {            
            checkDataFile();      

            //initialize list of active projects    
                populateActiveLogEntries();
        }

        /// <summary>
        /// Unlike getActiveProjects, this covers the whole file, not just the last 90 days.
        /// </summary>
        private ProjectColl loadAllProjectsFromDataFile()
        {
            return getProjColl(getAllLogEntries());
        }
        
        /// <summary>
        /// Returns one string array per usable line, and an empty list when the file does not
        /// exist. Lines are split on '~'. Five- and six-field lines pass through the LogitUtil
        /// converters, and eight-field lines, the shape writeLogEntryToFile produces, are kept as
        /// they are. Lines with any other field count are dropped.
        /// </summary>
        private List<string[]> getLineArraysFromDataFile(string dataFile)
        {
            List<string[]> lineArraysFromDataFile = new List<string[]>();
            string[] line = null;
            string[] outputLine = null;

            if (File.Exists(dataFile))
            {
                using (StreamReader sr = File.OpenText(dataFile))
                {
                    string line1 = null;                    
                    while ((line1 = sr.ReadLine()) != null)
                    {
                        try
                        {
                            // An empty line makes Substring throw, and the catch skips it just as
                            // it skips a '#' comment line.
                            if (line1 == null || line1.Substring(0,1).Equals("#")) { continue; }
                        }
                        catch { continue; }
                        line = line1.Split('~');
                        if (line != null)
                        {
                            if (line.Length == 5)
                            {
                                outputLine = LogitUtil.convert5ElementLineArray(line);
                            }
                            else if (line.Length == 6)
                            {
                                outputLine = LogitUtil.convert6ElementLineArray(line);
                            }
                            else if (line.Length == 8)
                            {   
                                outputLine = line;
                            }
                            else
                            {
                                continue;
                            }

                            lineArraysFromDataFile.Add(outputLine);
                        }
                    }
                }
            }

            return lineArraysFromDataFile;
        }
               
        /// <summary>
        /// Entries whose isValid is false are dropped here, so collections read from the file hold
        /// only valid entries.
        /// </summary>
        private LogEntryColl getAllLogEntriesFromLineArrays(List<string[]> linearrays)
        {
            LogEntryColl lecFromFile = new LogEntryColl();
            LogEntry le;
            foreach (string[] elements in linearrays)
            {
                le = new LogEntry(elements);
                if (le.isValid)
                {
                    lecFromFile.Add(le);
                }
            }

            return lecFromFile;
        }

        public LogEntryColl getAllLogEntriesFromDataFile(string dataFile)
        {
            List<string[]> linearrays = getLineArraysFromDataFile(dataFile);
            return getAllLogEntriesFromLineArrays(linearrays);
        }

        /// <summary>
        /// Resolves the data paths and runs a migration only when the data file is missing. Older
        /// files beside the executable and in the data folder are copied in under .da1 and .da2
        /// names and joined into a temporary file. That file is converted into the data file, and
        /// the sources are then moved into a converted subfolder.
        /// </summary>
        private void checkDataFile()
        {
            // Older data location under the executable's folder.
            string paFolder = Application.StartupPath + "\\data";

            dataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\LogIt! Time Logger\\data";
            dataFileFullPath = dataDir + "\\logitdata.data";
            
                        
            // A failure here is only logged; later file operations then fail inside their own try
            // blocks.
            if (!Directory.Exists(dataDir))
            {
                try
                {
                    Directory.CreateDirectory(dataDir);
                }
                catch (Exception)
                {
                    Logger.getInstance().logMsg("Data Check: Could not create data directory" + dataDir);
                    //nothing much we can do here
                }
            }

            // An existing data file ends the check, so the migration below does not run again once
            // entries have been written.
            if (File.Exists(dataFileFullPath)) { return; }

            if (Directory.Exists(paFolder))
            {
                try
                {
                    
                    if (File.Exists(paFolder + "\\log.dat"))
                    {
                        // File.Copy without overwrite throws when the target exists, for example a
                        // .da1 left by an earlier failed conversion. That error is logged, and the
                        // existing copy is merged instead.
                        File.Copy(paFolder + "\\log.dat", dataDir + "\\log.da1");
                    }
                }
                catch (Exception e)
                {
                    Logger.getInstance().logMsg("Error copying old data from " + paFolder + "\\log.dat" + " to " + dataDir + "\\log.da1");
                    Logger.getInstance().logMsg(e.Message);
                }
                try
                {
                    if (File.Exists(paFolder + "\\logitdata.dat"))
                    {
                        File.Copy(paFolder + "\\logitdata.dat", dataDir + "\\logitdata.da1");
                    }
                }
                catch (Exception e)
                {

                    Logger.getInstance().logMsg("Error copying old data from " + paFolder + "\\logitdata.dat" + " to " + dataDir + "\\logitdata.da1");
                    Logger.getInstance().logMsg(e.Message);
                }
            }
            // An old data file in the data folder itself is taken whether or not the program's
            // data folder exists.
            try
            {
                if (File.Exists(dataDir + "\\logitdata.dat" ))
                {
                    File.Copy(dataDir + "\\logitdata.dat", dataDir + "\\logitdata.da2");
                }
            }
            catch (Exception e)
            {
                Logger.getInstance().logMsg("Error copying old data from " + dataDir + "\\logitdata.dat" + " to " + dataDir + "\\logitdata.da2");
                Logger.getInstance().logMsg(e.Message);
            }

            // AppendLine after the first two files keeps the last line of one file from joining
            // the first line of the next.
            StringBuilder sb = new StringBuilder();
            string datafile1 = dataDir + "\\log.da1";
            string datafile2 = dataDir + "\\logitdata.da1";
            string datafile3 = dataDir + "\\logitdata.da2";
            StreamReader sr = null;
            if (File.Exists(datafile1))
            {
                try
                {
                    sr = new StreamReader(datafile1);
                    sb.AppendLine(sr.ReadToEnd());
                }
                catch (Exception)
                {
                    Logger.getInstance().logMsg("Data conversion: Error reading " + datafile1);
                }
                finally
                {
                    // When the StreamReader constructor failed, sr is null here, and the empty
                    // catch absorbs the resulting exception.
                    try { sr.Close(); sr = null; }
                    catch { }
                }
            }
            if (File.Exists(datafile2))
            {
                try
                {
                    sr = new StreamReader(datafile2);
                    sb.AppendLine(sr.ReadToEnd());
                }
                catch (Exception)
                {
                    Logger.getInstance().logMsg("Data conversion: Error reading " + datafile2);
                }
                finally
                {
                    try { sr.Close(); sr = null; }
                    catch { }
                }
            }
            
            if (File.Exists(datafile3))
            {
                try
                {
                    sr = new StreamReader(datafile3);
                    // Append rather than AppendLine, since nothing follows the last file.
                    sb.Append(sr.ReadToEnd());
                }
                catch (Exception)
                {
                    Logger.getInstance().logMsg("Data conversion: Error reading " + datafile3);
                }
                finally
                {
                    try { sr.Close(); sr = null; }
                    catch { }
                }
            }

            
            StreamWriter sw = null;
            try
            {
                // With no old files this writes an empty temporary file. The data file only comes
                // into being when an entry is appended, so if conversion yields no entries it
                // stays missing and this whole path repeats on the next start.
                sw = new StreamWriter(dataDir + "\\tempDataForConversion.dat");
                sw.Write(sb.ToString());

            }
            catch (Exception)
            {
                Logger.getInstance().logMsg("Data Conversion: Error trying to create " + dataDir + "\\tempDataForConversion.dat");
            }
            finally
            {
                try { sw.Close(); sw = null; } catch { }
            }

            // On failure the method returns before the moves below, leaving the .da1 and .da2
            // files in place for the next attempt.
            if (!convertData(dataDir + "\\tempDataForConversion.dat"))
            {
                string msg = "An error has occurred trying .\n";
                msg += "convert an old data file.\n";
                msg += "Please restart the program\n";
                msg += "and try again.  If this error persists,\n";
                msg += "then manually move the\n";
                msg += "files in the directory.\n";
                msg += dataDir + "\n";
                msg += "to a safe location and try again.\n";

                MessageBox.Show(msg, "Error Starting");
                Logger.getInstance().logMsg("Could not convert data file " + dataDir + "\\tempDataForConversion.dat");
                return;
            }
            // Moving the sources into the converted folder keeps them from being merged again;
            // moveFile replaces an earlier file of the same name.
            if (File.Exists(datafile1))
            {
                moveFile(datafile1, dataDir + "\\converted\\oldDataFile1.has_been_converted");                

            }
            if (File.Exists(datafile2))
            {
                moveFile(datafile2, dataDir + "\\converted\\oldDataFile2.has_been_converted");                

            }
            if (File.Exists(datafile3))
            {
                moveFile(datafile3, dataDir + "\\converted\\oldDataFile3.has_been_converted");                
            }
            if (File.Exists(dataDir + "\\logitdata.dat"))
            {
                moveFile(dataDir + "\\logitdata.dat", dataDir + "\\converted\\oldDataFile4.has_been_converted");
            }
        }

        /// <summary>
        /// Replaces newPath with oldPath, creating the target folder if needed. Any failure ends
        /// the method silently and leaves oldPath where it was; for example, a locked existing
        /// target stops it at the delete.
        /// </summary>
        private void moveFile(string oldPath, string newPath )
        {
            if (File.Exists(newPath))
            {
                try
                {
                    File.Delete(newPath);
                }
                catch { return; }
            }
            if (!Directory.Exists(Path.GetDirectoryName(newPath)))
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(newPath));
                }
                catch
                {
                    return;
                }
            }
            //Move it 
            try
            {
                File.Move(oldPath, newPath);
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// Returns false only when an exception escapes the parse, convert and write steps; if the
        /// write just returns false, the temporary file stays where it is. The write goes through
        /// the modified-entries path, so it rolls backups and deletes any data file first.
        /// </summary>
        private bool convertData(string pathOfDataFile)
        {
             bool ret = true;
            
            try
            {
                List<string[]> oldLineArrays = getLineArraysFromDataFile(pathOfDataFile);
                List<string[]> newLineArrays = LogitUtil.convertLineArrays(oldLineArrays);
                LogEntryColl convertedLogEntries = getAllLogEntriesFromLineArrays(newLineArrays);

                if (writeModifiedLogEntriesToFile(convertedLogEntries))
                {
                    // The temporary file is moved aside into the converted folder only after a
                    // successful write.
                    moveFile(pathOfDataFile, Path.GetDirectoryName(pathOfDataFile) + "\\converted\\" + Path.GetFileNameWithoutExtension(pathOfDataFile) + ".old_has_been_converted");
                }                
            }
            catch (Exception e)
            {
                Logger.getInstance().logMsg("Error converting data");
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
                ret = false;
            }
            
            return ret;
        }

       

        /// <summary>
        /// Rereads the file and keeps entries logged within 90 days of now, to the second. For
        /// example, when run at 14:00, an entry from 90 days ago at 13:00 is left out while one at
        /// 15:00 is kept.
        /// </summary>
        public void populateActiveLogEntries()
        {            
            LogEntryColl fullColl = getAllLogEntriesFromDataFile(dataFileFullPath);
            p_activeLogEntries.Clear();
            foreach(LogEntry le in fullColl)
            {
                if (le.TimeLogged >= DateTime.Now.AddDays(-daysToLookBackForActive) )
                {
                   p_activeLogEntries.Add(le);
                }
            }
        }

        /// <summary>
        /// Appends new entries, each stamped with the current time.
        /// </summary>
        public bool writeLogEntriesToFile(LogEntryColl lec)
        {
            return writeLogEntriesToFile(lec, false, null);
        }

        /// <summary>
        /// Rewrites the data file from lec, which must hold every entry to keep. No form is passed,
        /// so a failed delete just returns false.
        /// </summary>
        public bool writeModifiedLogEntriesToFile(LogEntryColl lec)
        {
            return writeLogEntriesToFile(lec, true, null);
        }

        /// <summary>
        /// Returns false when the delete for a rewrite fails, or when writing the second half of a
        /// split entry throws. An exception while writing any other entry propagates to the caller
        /// and skips the active-list refresh.
        /// </summary>
        public bool writeLogEntriesToFile(LogEntryColl lec, bool savingModifiedEntries, Form mainForm)
        {
            bool ret = true;
            // Runs before any change, so logitdata.bk1 holds the file as it stood before this
            // save, unless that copy failed.
            rollBackupFile();

            string msg;
            if (savingModifiedEntries)
            {
                // The rewrite replaces the whole file, so stopping when the delete fails leaves
                // the old data as it was instead of appending the full set onto it.
                if (!deleteDataFile())
                {
                    msg = "An error has occurred trying to save your changes.\n";
                    msg += "Your data should be safe (without these changes).  \n";
                    msg += "This program will now close.  Please restart the program\n";
                    msg += "and try your changes again.";

                    MessageBox.Show(msg, "Error Saving Changes");
                    // mainForm is null in both wrapper overloads; then only false is returned.
                    if (mainForm != null)
                    {
                        mainForm.Close();
                        mainForm.Dispose();
                    }
                    return false;
                }
            }
            else
            {
                // Recorded before sorting and before the loop below changes the entries' times and
                // hours.
                lastEntryTime = DateTime.Now;
                p_lastLogEntries = lec.Clone();
            }

            loggedOnce = true;

            lec.Sort();    

            LogEntry newCrossedDayEntry = null;
            foreach (LogEntry le in lec)
            {
                if (!savingModifiedEntries)
                {
                    newCrossedDayEntry = null;

                    // Any existing TimeLogged is overwritten, since Hours is treated as time
                    // worked ending now.
                    le.TimeLogged = DateTime.Now;

                    // Splits an entry whose start (now minus Hours) falls on an earlier date.
                    // Example: at 00:30 with Hours 2.0 the start is 22:30 the day before. A new
                    // 0.5-hour entry is logged now, and the original becomes 1.5 hours at 23:59:59
                    // of the previous day.
                    if (le.TimeLogged.Date.CompareTo(le.TimeLogged.AddHours(-le.Hours).Date) != 0)
                    {
                        newCrossedDayEntry = new LogEntry();
                        newCrossedDayEntry.ProjectName = le.ProjectName;
                        newCrossedDayEntry.TimeLogged = le.TimeLogged;
                        TimeSpan ts1 = le.TimeLogged - new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0, 0);
                        // Time since midnight in hours, seconds dropped, rounded to one decimal:
                        // 0:47 gives 0.783, stored as 0.8.
                        newCrossedDayEntry.Hours = (float) Math.Round(ts1.Hours + (float) ts1.Minutes/60, 1);
                        newCrossedDayEntry.ProjectCode = le.ProjectCode;
                        newCrossedDayEntry.Task = le.Task;
                        newCrossedDayEntry.Annotation = le.Annotation;
                        newCrossedDayEntry.LastProportion = le.LastProportion;

                        le.TimeLogged = le.TimeLogged.Date.AddDays(-1);
                        le.TimeLogged = new DateTime(le.TimeLogged.Year, le.TimeLogged.Month, le.TimeLogged.Day, 23, 59, 59);
                        le.Hours = le.Hours - newCrossedDayEntry.Hours;
                    }
                }

                // writeLogEntryToFile skips zero-hour entries, so a split that leaves nothing on
                // one side writes only the other part.
                writeLogEntryToFile(le);  
                if (newCrossedDayEntry != null)
                {
                    try
                    {
                        writeLogEntryToFile(newCrossedDayEntry);
                    }
                    catch (Exception)
                    {
                        ret = false;
                        break;
                    }
                }
            }
                            
            //Update the hash for the active codes and tasks
            populateActiveLogEntries();
            return ret;
        }

        /// <summary>
        /// Appends one line of eight '~'-separated fields, in the order the reader's eight-field
        /// branch expects, opening and closing the file for each entry. Zero-hour entries are not
        /// written, and write errors are logged and rethrown to the caller.
        /// </summary>
        private void writeLogEntryToFile(LogEntry le)
        {
            if (le.Hours == 0) { return; }
            StringBuilder sb = new StringBuilder();
            sb.Append(le.TimeLogged.ToString("yyyy-MM-dd HH:mm:ss"));
            sb.Append("~");
            sb.Append(le.Hours);
            sb.Append("~");
            sb.Append(le.ProjectName);
            sb.Append("~");
            sb.Append(le.ProjectCode);
            sb.Append("~");
            sb.Append(le.Task);
            sb.Append("~");
            sb.Append(le.Annotation);
            sb.Append("~");
            sb.Append(le.cost);
            sb.Append("~");
            sb.Append(le.cost_notes);
                        
            try
            {
                using (StreamWriter sw = File.AppendText(dataFileFullPath))
                {
                    sw.WriteLine(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                Logger.getInstance().logMsg("Error trying to save entries to file.");
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);

                throw e;
            }
            
        }

        /// <summary>
        /// Copy data files
        /// </summary>
        private void rollBackupFile()
        {
            // Shifts four backup generations oldest first: bk3 to bk4, bk2 to bk3, bk1 to bk2,
            // then the data file to bk1. The order matters because each copy must read its source
            // before that source is overwritten. Every failure is ignored, so a save goes ahead
            // even without a fresh backup.
            string dir = Path.GetDirectoryName(dataFileFullPath) + "\\";
            string bf = dir + "logitdata.bk1";
            string bf2 = dir + "logitdata.bk2";
            string bf3 = dir + "logitdata.bk3";
            string bf4 = dir + "logitdata.bk4";
            if (File.Exists(bf3))
            {
                try
                {
                    File.Copy(bf3, bf4, true);
                }
                catch { }
            }
            if (File.Exists(bf2))
            {
                try
                {
                    File.Copy(bf2, bf3, true);
                }
                catch { }
            }
            //backup file
            if (File.Exists(bf))
            {
                try
                {
                    File.Copy(bf, bf2, true);
                }
                catch
                {
                    //not a high priority
                }
            }

            if (File.Exists(dataFileFullPath))
            {
                try
                {
                    File.Copy(dataFileFullPath, bf, true);
                }
                catch
                {
                    //not a high priority
                }
            }
        }

        /// <summary>
        /// A missing file counts as deleted; false means File.Delete threw, and the reason is
        /// logged.
        /// </summary>
        private bool deleteDataFile()
        {
            bool ret = true;
            if (File.Exists(dataFileFullPath))
            {
                try
                {
                    File.Delete(dataFileFullPath);
                }
                catch (Exception x)
                {
                    ret = false;
                    Logger.getInstance().logMsg("Error Trying to delete data file.");
                    Logger.getInstance().logMsg("\n\t" + x.ToString());
                }
            }
            return ret;
        }

              public DateTime editDateTime { get { return p_editDateTime; } set { p_editDateTime = value; } }

        /// <summary>
        /// Matches names trimmed and case-insensitively, among active projects only. A project with
        /// no entry in the last 90 days gives null, and with several matches the last one wins. A
        /// project without codes gets a new collection holding "_Default", which is set on that
        /// project and returned.
        /// </summary>
        public CodeColl getCodes(string projName)
        {
            ProjectColl pc = getActiveProjects();
            CodeColl cc = null;
            foreach (Project p in pc)
            {                             
                if (p.Name.ToLower().Trim().Equals(projName.Trim().ToLower()))
                {
                    if (p.Codes == null )
                    {
                        CodeColl tmpc = new CodeColl();
                        tmpc.Add("_Default");
                        p.Codes = tmpc;
                    }
                    cc = p.Codes;
                }
            }
            
            return cc;
        }

        /// <summary>
        /// Same lookup as getCodes, for tasks, with the same "_Default" fallback and null when no
        /// active project matches.
        /// </summary>
        public TaskColl getTasks(string projName)
        {
            ProjectColl pc = getActiveProjects();
            TaskColl tc = null;
            foreach (Project p in pc)
            {
                if (p.Name.ToLower().Trim().Equals(projName.Trim().ToLower()))
                {
                    if (p.Tasks == null )
                    {
                        TaskColl tmpc = new TaskColl();
                        tmpc.Add("_Default");
                        p.Tasks = tmpc;
                    }
                    tc = p.Tasks; 
                }
            }

            return tc;
        }

        /// <summary>
        /// Uses the same whole-day bounds as getLogEntryColl.
        /// </summary>
        public bool ExportToCSV(DateTime beginDate, DateTime endDate, string filePathAndName)
        {
            LogEntryColl myLEC = getLogEntryColl(beginDate, endDate);
            return ExportToCSV(myLEC, filePathAndName);
        }
        
        /// <summary>
        /// Text fields are wrapped in quotes, and quotes inside them are doubled.
        /// </summary>
        public bool ExportToCSV(LogEntryColl lec, string filePathAndName)
        {
            StringBuilder sb = new StringBuilder();

            // The header order differs from the data file, with Hours coming after Notes. Hours
            // and cost are written with two decimals, and the date is left unquoted.
            sb.AppendLine("\"DateTime\",\"ProjectName\",\"Code\",\"Task\",\"Notes\",\"Hours\",\"Associated Cost\",\"Cost Notes\"");
            foreach (LogEntry le in lec)
            {
                sb.Append(le.TimeLogged.ToString("yyyy-MM-dd HH:mm:ss"));
                sb.Append(",");
                sb.Append(string.Format("\"{0}\",", le.ProjectName.Replace("\"", "\"\"")));
                sb.Append(string.Format("\"{0}\",", le.ProjectCode.Replace("\"", "\"\"")));
                sb.Append(string.Format("\"{0}\",", le.Task.Replace("\"", "\"\"")));
                sb.Append(string.Format("\"{0}\",", le.Annotation.Replace("\"", "\"\"")));                
                try
                {
                    sb.Append(string.Format("{0:f2},", le.Hours));
                }
                catch (Exception)
                {
                    sb.Append("0,");
                }

                try
                {
                    sb.Append(string.Format("{0:f2},", le.cost));
                }
                catch (Exception)
                {
                    sb.Append("0,");
                }

                // An empty cost note still writes an empty quoted field, so every row has eight
                // columns.
                if (le.cost_notes.Length > 0)
                {
                    sb.AppendLine(string.Format("\"{0}\"", le.cost_notes.Replace("\"", "\"\"")));
                }
                else
                {
                    sb.AppendLine("\"\"");
                }
                
            }
            return writeNewFile(sb, filePathAndName);
        }

        /// <summary>
        /// Writes the contents of sb to a new file
        /// </summary>
        private bool writeNewFile(StringBuilder sb, string filePathAndName)
        {
            bool ret = true;
            
            // CreateText creates the file or truncates an existing one. The catches below put
            // derived exception types before their bases, as C# requires: ArgumentNullException
            // before ArgumentException, and PathTooLongException and DirectoryNotFoundException
            // before IOException. Exception types not listed pass to the caller.
            try
            {
                using (StreamWriter sw = File.CreateText(filePathAndName))
                {
                    try
                    {
                        sw.Write(sb.ToString());
                    }
                    catch
                    {
                        // A failure while writing returns false without being logged.
                        ret = false;
                    }
                    finally 
                    {
                        sw.Close();
                    }
                }
            }
            catch (ArgumentNullException e)
            {
                ret = false;
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
            }
            catch (UnauthorizedAccessException e)
            {
                ret = false;
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
            }
            catch (NotSupportedException e)
            {
                ret = false;
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
            }
            catch (ArgumentException e)
            {
                ret = false;
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
            }
            catch (PathTooLongException e)
            {
                ret = false;
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
            }
            catch (DirectoryNotFoundException e)
            {
                ret = false;
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
            }
            catch (IOException e)
            {
                ret = false;
                Logger.getInstance().logMsg(e.Message);
                Logger.getInstance().logMsg(e.StackTrace);
            }

            return ret;
        }
    }
}
