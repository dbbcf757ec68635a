using System.Collections.Generic;

namespace ConModeler.Data
{
    /// <summary>
    /// Brings a project read from a file of an older version up to this one.
    /// </summary>
    public static class ConDataExtend
    {
        /// <summary>
        /// A file that holds no connections reads as a project without any.
        /// </summary>
        public static void NewVersionUpdate(ConDataContract data)
        {
            data.Connections ??= new Dictionary<int, ConnData>();
        }
    }
}
