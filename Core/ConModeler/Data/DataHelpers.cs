using PrideZa.Public;

namespace ConModeler.Data
{
    /// <summary>
    /// Summaries of the modeller's project data.
    /// </summary>
    public static class DataHelpers
    {
        /// <summary>
        /// The connection's id, name and description, from its header.
        /// </summary>
        public static ConnInfo GetConnInfo(ConnData connection)
        {
            return new ConnInfo
            {
                Identifier = connection.Header.ConnectionID,
                Name = connection.Header.Name,
                Description = connection.Header.Description,
            };
        }
    }
}
