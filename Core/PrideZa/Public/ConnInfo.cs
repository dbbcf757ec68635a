using System;

namespace PrideZa.Public
{
    /// <summary>
    /// A connection of a project as its summary lists it.
    /// </summary>
    public class ConnInfo
    {
        public Guid Identifier { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
