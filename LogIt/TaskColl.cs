namespace LogIt
{
    /// <summary>
    /// Task names, kept by the same rules as codes.
    /// </summary>
    public class TaskColl : CodeColl
    {
        public TaskColl() : base() { }
    }
}
