using System;

namespace LogIt
{
	/// <summary>
	/// One parsed time-file line. A line that fails validation keeps its date and its annotation
	/// text, but its name, code and task become null, Hours becomes 0 and isValid becomes false.
	/// </summary>
	public class LogEntry : IComparable
	{
		private string p_ProjectName;
		private string p_ProjectCode;
		private string p_Task;
		private string p_Annotation;
		private DateTime p_TimeLogged;
		private float p_Hours;
		private float p_LastProportion;
		private decimal p_cost = 0;
		private bool p_isValid = true;
		/// <summary>
		/// A single space is used so that an absent cost note prints as a blank rather than as
		/// null.
		/// </summary>
		private string p_cost_notes=" ";//so blank if not there	

		/// <summary>
		/// Creates an empty LogEntry.
		/// </summary>
		public LogEntry() {}

		/// <summary>
		/// LogEntry will parse a line in a LogIt! Time File and create an object containing the data.
		/// </summary>
		/// <param name="linearray">A string array containing a line from a LogIt! Time File</param>
		public LogEntry(string[] linearray) 
		{
			processLineArray(linearray);
		}

		public string ProjectName {
			get { return p_ProjectName; }
			set { p_ProjectName = value; }
		}

		public string ProjectCode {
			get { return p_ProjectCode; }
			set { p_ProjectCode = value; }
		}

		public string Annotation {
			get { return p_Annotation; }
			set { p_Annotation = value; }
		}

		public DateTime TimeLogged {
			get { return p_TimeLogged; }
			set { p_TimeLogged = value; }
		}

		public float Hours {
			// The stored value keeps full precision and only the read is rounded to two places, so
			// 1.234 reads as 1.23.
			get { return (float)Math.Round(p_Hours,2); }
			set { p_Hours = value; }
		}

		public float LastProportion {
			get { return p_LastProportion; }
			set { p_LastProportion = value; }
		}

		public decimal cost {
			get { return p_cost; }
			set { p_cost = value; }
		}

		public string cost_notes {
			get { return p_cost_notes; }
			set { p_cost_notes = value; }
		}
		#region Private methods
		/// <summary>
		/// Load this objects data members from a line array.
		/// </summary>
		/// <param name="linearray"></param>
		private void processLineArray(string[] linearray) 
		{
			bool valid = true;

			// Accepted lengths are 6 (no cost) or 8 (with cost and notes). A wrong length is
			// flagged, and a shorter array is padded to 6 so its missing fields read as blank.
			if (linearray.Length != 6 && linearray.Length != 8) 
			{
				logMalformedLineArray(linearray);
				valid = false;
				Array.Resize(ref linearray, Math.Max(linearray.Length, 6));

			} 
			try
			{
				// Only FormatException is caught; a null date field throws ArgumentNullException
				// out of the constructor. Parsing follows the current culture.
				TimeLogged = DateTime.Parse(linearray[0]);
			} 
			catch (FormatException fe) 
			{
				logMalformedLineArray(linearray);
				Logger.getInstance().logMsg("DateTime format exception"+fe.ToString());
				valid = false;
			}
			//line.array[0]
			if (linearray[1] == null || linearray[1].Length == 0) 
			{
				logMalformedLineArray(linearray);
				Logger.getInstance().logMsg("Hours entry missing");
				valid = false;
			}
			else 
			{
				//convert from string to float
				try 
				{
					// A bad hours value is logged and makes the entry invalid.
					Hours = float.Parse(linearray[1]);
				}
				catch (Exception e) 
				{
					logMalformedLineArray (linearray);
					Logger.getInstance().logMsg(e.GetType()+" in Single.Parse("+linearray[1]+")");
					valid = false;
				}

			}//line.array[1]

			if (linearray[2] == null || linearray[2].Length == 0) 
			{
				logMalformedLineArray(linearray);
				Logger.getInstance().logMsg("Project name missing");
				valid = false;
			} 
			else 
			{
				ProjectName = linearray[2];
			}//line.array[2]

			if (linearray[3] == null || linearray[3].Length == 0) 
			{
				logMalformedLineArray(linearray);
				Logger.getInstance().logMsg("Project code missing");
				valid = false;
			} 
			else 
			{
				ProjectCode = linearray[3];
			}//line.array[3]

			if (linearray[4] == null || linearray[4].Length == 0) 
			{
				logMalformedLineArray(linearray);
				Logger.getInstance().logMsg("Project task missing");
				valid = false;
			} 
			else 
			{
				Task = linearray[4];
			}//line.array[4]


			if (linearray[5] != null && linearray[5].Length > 0) 
			{
				Annotation = linearray[5];
			}
			else 
			{
				Annotation = " ";//annotations aren't always recorded
			}//line.array[5]

			//cost parameters
			if (linearray.Length > 6 && linearray[6] != null && linearray[6].Length > 0) 
			{
				try
				{
					cost = decimal.Parse(linearray[6]);
				}
				catch (Exception e) 
				{
					// An unparseable cost is kept as -0.01 rather than rejected, so it still flows
					// into cost totals and the entry stays valid.
					cost = -0.01M;
					logMalformedLineArray (linearray);
					Logger.getInstance().logMsg(e.GetType()+" in decimal.Parse("+linearray[6]+")");
				}
			}//line.array[6]

			if (linearray.Length > 7 && linearray[7] != null && linearray[7].Length > 0) 
			{
				cost_notes = linearray[7];
			}
			else 
			{
				cost_notes = " ";
			}//line.array[7]
			
			// Invalid entries are blanked at the end, after every field has been tried, so all
			// problems on one line are logged before anything is cleared.
			if (!valid) 
			{
				this.ProjectName = null;
				this.ProjectCode = null;
				this.Task = null;
				this.Hours = 0f;
				this.p_isValid = false;
			}
		}

		private void logMalformedLineArray(string[] linearray) 
		{
			Logger.getInstance().logMsg("Malformed logEntry.  Linearray = "+String.Join(", ", linearray));
		}
		#endregion

		#region IComparable methods
		/// <summary>
		/// Entries are ordered by time logged only. Comparing with a non-LogEntry, including a
		/// subclass, throws ArgumentException, and a null argument throws NullReferenceException.
		/// </summary>
		public int CompareTo(object obj) 
		{
			if (obj.GetType() == this.GetType()) 
			{
				LogEntry p_logEntry = (LogEntry)obj;
				return this.TimeLogged.CompareTo(p_logEntry.TimeLogged);
			} 
			else 
			{
				throw new ArgumentException("Compare types not the same, LogEntry");
			}
		}
		#endregion
	
		public bool isValid 
		{
			get { return p_isValid; }
		}

		public string Task 
		{
			get { return p_Task; }
			set { p_Task = value; }
		}
	}//end class LogEntry
}//end namespace LogIt!
