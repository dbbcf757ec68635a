using System;
using System.Collections.Generic;

namespace PrideZa.Public
{
    /// <summary>
    /// The summary of a connection project: its own data, its design code and its connections.
    /// </summary>
    public class ConProjectInfo
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Author { get; set; }

        public DateTime Date { get; set; }

        public string ProjectNumber { get; set; }

        public string DesignCode { get; set; }

        public List<ConnInfo> Connections { get; set; }
    }
}
