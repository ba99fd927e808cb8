/*
 * Offers a static lookup for active projects; the private constructor means the class is used only
 * through its static member.
 */
namespace LogIt
{
    class ProjectBroker
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        private ProjectBroker()
        {
        }

        static public ProjectColl ActiveProjects()
        {
            return null;
        }
    }
}
