/*
 * Builds report rows and totals for a date span. The ReportItemColl constructor widens the span to
 * whole days and loads entries from the DataProcessor singleton, for all projects or for one.
 * processLogEntries then walks the span a day at a time, adding each matching entry's hours and
 * cost to a grand total and to four keyed totals each for hours and cost. Entries sharing a day,
 * project name, code and task merge into one ReportItem row; any other entry starts a new row.
 * ReportItem rounds hours and cost to two places when read and sorts by date only.
 */
using System;
using System.Collections;

namespace LogIt
{
    public class ReportItemColl : ArrayList
    {
        decimal p_totalCostForAll;
        float p_totalHoursForAll;
        DateTime p_begDate, p_endDate;

        /// <summary>
        /// Keys are built in processLogEntries: project code, name, "name [code]" and "name
        /// [code/task]"; the cost collections below use the same four keys.
        /// </summary>
        SummedKeyCollection p_totalPerProjectCode = new SummedKeyCollection();
        SummedKeyCollection p_totalPerProjectName = new SummedKeyCollection();
        SummedKeyCollection p_totalPerProjectNameAndCode = new SummedKeyCollection();
        SummedKeyCollection p_totalPerProjectNameCodeAndTask = new SummedKeyCollection();
        SummedKeyCostCollection p_costTotalPerProjectCode = new SummedKeyCostCollection();
        SummedKeyCostCollection p_costTotalPerProjectName = new SummedKeyCostCollection();
        SummedKeyCostCollection p_costTotalPerProjectNameAndCode = new SummedKeyCostCollection();
        SummedKeyCostCollection p_costTotalPerProjectNameCodeAndTask = new SummedKeyCostCollection();

        public float totalHoursForAll
        {
            get
            {
                return ( p_totalHoursForAll );
            }
        }

        public decimal totalCostForAll
        {
            get
            {
                return ( p_totalCostForAll );
            }
        }

        public ReportItemColl( DateTime begDate, DateTime endDate, bool showCosts, string projName )
        {
            // Begin is cut to midnight and end pushed to 23:59:59.999, so day 3 at 14:30 to day 5
            // at 09:00 covers all of days 3 through 5.
            p_begDate = new DateTime( begDate.Year, begDate.Month, begDate.Day, 0, 0, 0 );
            p_endDate = new DateTime( endDate.Year, endDate.Month, endDate.Day, 23, 59, 59, 999 );
            // Only stored; nothing in the processing below reads it.
            this.showCosts = showCosts;
            LogEntryColl lec = null;
            // A name starting with three dots selects entries for every project; projName must not
            // be null since StartsWith is called on it.
            if ( projName.StartsWith( "..." ) )
            {
                lec = DataProcessor.getInstance().getLogEntryColl( p_begDate, p_endDate );
            }
            else
            {
                lec = DataProcessor.getInstance().getLogEntryColl( p_begDate, p_endDate, projName );
            }
            processLogEntries( lec );
        }

        private void processLogEntries( LogEntryColl lec )
        {
            // d stays at midnight, so with end at 23:59:59.999 the last day is included: days 3, 4
            // and 5 give three passes. Each pass rescans the whole entry list and keeps only
            // entries whose calendar date equals d.
            for ( DateTime d = p_begDate; d <= p_endDate; d = d.AddDays( 1 ) )
            {
                // The try sits inside the day loop, so an exception abandons the rest of that
                // day's entries while keeping what was already added, and after logging the loop
                // moves on to the next day.
                try
                {
                    foreach ( LogEntry le in lec )
                    {
                        if ( le.TimeLogged.Year == d.Year && le.TimeLogged.Month == d.Month && le.TimeLogged.Day == d.Day )
                        {
                            p_totalPerProjectCode.add( le.ProjectCode, le.Hours );
                            p_totalPerProjectName.add( le.ProjectName, le.Hours );
                            // For name Alpha, code A1 and task Design the keys are "Alpha [A1]"
                            // and "Alpha [A1/Design]".
                            p_totalPerProjectNameAndCode.add( le.ProjectName + " [" + le.ProjectCode + "]", le.Hours );
                            p_totalPerProjectNameCodeAndTask.add( le.ProjectName + " [" + le.ProjectCode + "/" + le.Task + "]", le.Hours );
                            p_totalHoursForAll += le.Hours;

                            p_costTotalPerProjectCode.add( le.ProjectCode, le.cost );
                            p_costTotalPerProjectName.add( le.ProjectName, le.cost );
                            p_costTotalPerProjectNameAndCode.add( le.ProjectName + " [" + le.ProjectCode + "]", le.cost );
                            p_costTotalPerProjectNameCodeAndTask.add( le.ProjectName + " [" + le.ProjectCode + "/" + le.Task + "]", le.cost );
                            p_totalCostForAll += le.cost;
                            // Rows are matched on day plus exact name, code and task; at most one
                            // row exists per such combination because a new row is added only when
                            // no match is found.
                            bool alreadyIn = false;
                            foreach ( ReportItem ri in this )
                            {
                                if ( ri.date.Year == d.Year && ri.date.Month == d.Month && ri.date.Day == d.Day )
                                {
                                    if ( (le.ProjectName.Equals( ri.projectName )) &&
                                        (le.ProjectCode.Equals( ri.projectCode )) &&
                                        (le.Task.Equals( ri.task )) )
                                    {
                                        alreadyIn = true;

                                        // The hours getter rounds, so each merge adds to the
                                        // rounded value: 0.333 reads as 0.33, plus 0.333 stores
                                        // 0.663, which reads as 0.66.
                                        ri.hours += le.Hours;
                                        ri.cost += le.cost;
                                        // IndexOf is a substring test, so an annotation already
                                        // contained in the summary is not appended again, e.g.
                                        // "fix" after "fixed bug"; an empty annotation gives 0 and
                                        // is never appended.
                                        if ( ri.annotationsummary.IndexOf( le.Annotation ) < 0 )
                                        {
                                            ri.annotationsummary = ri.annotationsummary + " / " + le.Annotation;
                                        }

                                        // A cost note is recorded when cost is positive or notes
                                        // are non-blank, as "[notes(cost)]", e.g. notes taxi and
                                        // cost 12.5 give "[taxi(12.5)]".
                                        if ( le.cost > 0 || (le.cost_notes != null && le.cost_notes.Trim().Length > 0) )
                                        {
                                            ri.cost_summary += "[" + le.cost_notes + "(" + le.cost + ")]";
                                        }
                                        break;
                                    }
                                }
                            }
                            if ( !alreadyIn )
                            {
                                ReportItem item = new ReportItem();
                                // The row takes the loop's midnight date, not the entry's logged
                                // time.
                                item.date = d;
                                item.projectName = le.ProjectName;
                                item.projectCode = le.ProjectCode;
                                item.task = le.Task;
                                item.hours = le.Hours;
                                item.cost = le.cost;
                                item.annotationsummary = le.Annotation;
                                if ( le.cost > 0 || (le.cost_notes != null && le.cost_notes.Trim().Length > 0) )
                                {
                                    item.cost_summary += "[" + le.cost_notes + "(" + le.cost + ")]";
                                }
                                // Rows are appended day by day, so the list comes out in date
                                // order.
                                this.Add( item );
                            }
                        }
                    }
                }
                catch ( Exception e )
                {
                    Logger.getInstance().logMsg( "Error trying to process log entries." );
                    Logger.getInstance().logMsg( e.ToString() );
                }
            }

        }

        public DateTime beginDate
        {
            get
            {
                return ( p_begDate );
            }
        }

        public DateTime endDate
        {
            get
            {
                return ( p_endDate );
            }
        }

        private bool p_showCosts;
        public bool showCosts
        {
            get
            {
                return ( p_showCosts );
            }
            set
            {
                p_showCosts = value;
            }
        }

        private void calcHoursForProjectName( string projName )
        {
        }

        private void calcHoursForProjectCode( string projCode )
        {
        }


        /// <summary>
        /// This and the other total properties return the live collections held by this object, not
        /// copies.
        /// </summary>
        public SummedKeyCollection totalPerProjectName
        {
            get
            {
                return ( p_totalPerProjectName );
            }
        }
        public SummedKeyCollection totalPerProjectCode
        {
            get
            {
                return ( p_totalPerProjectCode );
            }
        }

        public SummedKeyCollection totalPerProjectNameAndCode
        {
            get
            {
                return ( p_totalPerProjectNameAndCode );
            }
        }

        public SummedKeyCollection totalPerProjectNameCodeAndTask
        {
            get
            {
                return ( p_totalPerProjectNameCodeAndTask );
            }
        }

        public SummedKeyCostCollection costTotalPerProjectName
        {
            get
            {
                return ( p_costTotalPerProjectName );
            }
        }
        public SummedKeyCostCollection costTotalPerProjectCode
        {
            get
            {
                return ( p_costTotalPerProjectCode );
            }
        }

        public SummedKeyCostCollection costTotalPerProjectNameAndCode
        {
            get
            {
                return ( p_costTotalPerProjectNameAndCode );
            }
        }

        public SummedKeyCostCollection costTotalPerProjectNameCodeAndTask
        {
            get
            {
                return ( p_costTotalPerProjectNameCodeAndTask );
            }
        }
    }//class

    /// <summary>
    /// One report row: a day, project name, code and task with their summed hours and cost and
    /// merged notes.
    /// </summary>
    public class ReportItem : IComparable
    {

        string p_annotationsummary;
        decimal p_cost;
        /// <summary>
        /// Starts empty so the += in processLogEntries builds from an empty string.
        /// </summary>
        string p_cost_summary = String.Empty;
        float p_hours;
        string p_projectCode;
        string p_projectName;
        DateTime p_date;
        string p_task;
        public ReportItem()
        {
        }

        public DateTime date
        {
            set
            {
                p_date = value;
            }
            get
            {
                return ( p_date );
            }
        }

        public string projectName
        {
            set
            {
                p_projectName = value;
            }
            get
            {
                return ( p_projectName );
            }
        }

        public string projectCode
        {
            set
            {
                p_projectCode = value;
            }
            get
            {
                return ( p_projectCode );
            }
        }

        public float hours
        {
            set
            {
                p_hours = value;
            }
            get
            {
                // Stored unrounded; rounding happens on each read using Math.Round's default
                // to-even rule for midpoints.
                return ( (float) Math.Round( p_hours, 2 ) );
            }
        }

        public string annotationsummary
        {
            set
            {
                this.p_annotationsummary = value;
            }
            get
            {
                return ( p_annotationsummary );
            }
        }
        #region COMPARABLE
        /**
         * @param	obj		the object with which to compare to THIS object
         * @return	Method of interface IComparable used to sort collection 'in-place'
         * This method compares class-specific fields
         *
         * */
        public int CompareTo( object obj )
        {
            // Only the date is compared, so rows on the same day are equal to each other; the
            // exact type must match, so even a subclass instance throws.
            if ( obj.GetType() == this.GetType() )
            {
                return ( this.date.CompareTo( ((ReportItem) obj).date ) );
            }
            else
            {
                throw (new ArgumentException( "Compare types not the same, ReportItem" ));
            }
        }//cnp

        public string task
        {
            get
            {
                return ( p_task );
            }
            set
            {
                p_task = value;
            }
        }
        #endregion decimal cost
        public decimal cost
        {
            set
            {
                p_cost = value;
            }
            get
            {
                // Rounded to two places on read, like hours; the stored value keeps full
                // precision.
                return ( Math.Round( p_cost, 2 ) );
            }
        }

        public string cost_summary
        {
            set
            {
                p_cost_summary = value;
            }
            get
            {
                return ( p_cost_summary );
            }
        }
    }//cln
}
