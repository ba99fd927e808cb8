using System;

namespace LogIt
{
    /// <summary>
    /// A project name with the codes and tasks logged under it, ordered by name.
    /// </summary>
    public class Project : IComparable
    {
        private string p_Name;
        private CodeColl p_Codes = new CodeColl();
        private TaskColl p_Tasks = new TaskColl();

        public Project(string name)
        {
            p_Name = name;
        }

        public string Name
        {
            get { return p_Name; }
            set { p_Name = value; }
        }

        public CodeColl Codes
        {
            get { return p_Codes; }
            set { p_Codes = value; }
        }

        public TaskColl Tasks
        {
            get { return p_Tasks; }
            set { p_Tasks = value; }
        }

        public int CompareTo(object obj)
        {
            return String.Compare(this.Name, ((Project)obj).Name, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An ArrayList of Project holding one project per name, in any case.
    /// </summary>
    public class ProjectColl : System.Collections.ArrayList
    {
        public ProjectColl() : base() { }

        /// <summary>
        /// Adds the entry's code and task to its project, creating the project the first time its
        /// name is seen.
        /// </summary>
        public void processLogEntry(LogEntry le)
        {
            Project proj = null;
            foreach (Project p in this)
            {
                if (p.Name.ToUpper().Equals(le.ProjectName.ToUpper()))
                {
                    proj = p;
                    break;
                }
            }
            if (proj == null)
            {
                proj = new Project(le.ProjectName);
                Add(proj);
            }
            proj.Codes.Add(le.ProjectCode);
            proj.Tasks.Add(le.Task);
        }
    }
}
