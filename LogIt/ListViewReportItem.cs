/*
 * Holds six display strings for one report row, taken from a ReportItem in this order: date,
 * project name, project code, task, annotation summary and hours. Each column starts as an empty
 * string, and the properties let callers read or overwrite any value after construction.
 */
using System;

namespace LogIt
{
    public class ListViewReportItem
    {
        /// <summary>
        /// Backing fields start as String.Empty, so an unfilled column reads as empty rather than
        /// null.
        /// </summary>
        private String p_Column6Value = String.Empty;
        private String p_Column5Value = String.Empty;
        private String p_Column4Value = String.Empty;
        private String p_Column3Value = String.Empty;
        private String p_Column2Value = String.Empty;
        private String p_Column1Value = String.Empty;

        /// <summary>
        /// Leaves all six columns empty for callers to fill through the properties.
        /// </summary>
        public ListViewReportItem(){}
        /// <summary>
        /// The date goes through ToShortDateString and the hours through ToString, while the four
        /// text values are assigned directly.
        /// </summary>
        public ListViewReportItem (ReportItem ri)
        {
            Column1Value = ri.date.ToShortDateString();
            Column2Value = ri.projectName;
            Column3Value = ri.projectCode;
            Column4Value = ri.task;
            Column5Value = ri.annotationsummary;
            Column6Value = ri.hours.ToString();

        }

        /// <summary>
        /// Each property reads or writes its backing field with no validation, so any value, null
        /// included, can be stored.
        /// </summary>
        public String Column1Value
        {
            get
            {
                return p_Column1Value;
            }
            set
            {
                p_Column1Value = value;
            }
        }
        public String Column2Value
        {
            get
            {
                return p_Column2Value;
            }
            set
            {
                p_Column2Value = value;
            }
        }
        public String Column3Value
        {
            get
            {
                return p_Column3Value;
            }
            set
            {
                p_Column3Value = value;
            }
        }
        public String Column4Value
        {
            get
            {
                return p_Column4Value;
            }
            set
            {
                p_Column4Value = value;
            }
        }
        public String Column5Value
        {
            get
            {
                return p_Column5Value;
            }
            set
            {
                p_Column5Value = value;
            }
        }
        public String Column6Value
        {
            get
            {
                return p_Column6Value;
            }
            set
            {
                p_Column6Value = value;
            }
        }

    }
}
