using System;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// A set of connection designs in the connection library.
    /// </summary>
    public class ConDesignSet : IConDesignSet
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool ReadOnly { get; set; }
        public string OwnerId { get; set; }
        public DateTime Created { get; set; }
        public DateTime Modified { get; set; }
        public ConDesignSetType Type { get; set; }
    }
}
