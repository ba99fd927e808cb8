namespace LogIt
{
    /// <summary>
    /// An ArrayList of LogEntry, sorted by time logged.
    /// </summary>
    public class LogEntryColl : System.Collections.ArrayList
    {
        public LogEntryColl() : base() { }

        public float TotalHours
        {
            get
            {
                float total = 0f;
                foreach (LogEntry le in this)
                {
                    total += le.Hours;
                }
                return total;
            }
        }

        /// <summary>
        /// Copies every entry, so later changes to the originals do not reach the clone.
        /// </summary>
        public new LogEntryColl Clone()
        {
            LogEntryColl copy = new LogEntryColl();
            foreach (LogEntry le in this)
            {
                LogEntry c = new LogEntry();
                c.ProjectName = le.ProjectName;
                c.ProjectCode = le.ProjectCode;
                c.Task = le.Task;
                c.Annotation = le.Annotation;
                c.TimeLogged = le.TimeLogged;
                c.Hours = le.Hours;
                c.LastProportion = le.LastProportion;
                c.cost = le.cost;
                c.cost_notes = le.cost_notes;
                copy.Add(c);
            }
            return copy;
        }
    }
}
