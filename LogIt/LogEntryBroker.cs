/*
 * Supplies log entries through a static call; getActiveEntries builds and returns a new
 * LogEntryColl each time it is called.
 */
namespace LogIt
{
    public class LogEntryBroker
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public LogEntryBroker()
        {
        }
        public static LogEntryColl getActiveEntries()
        {
            return new LogEntryColl();
        }
    }
}
