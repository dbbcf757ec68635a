using System.Collections.Generic;
using PrideZa.ConDesignProposer.Common.Impl;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// The design of a connection a design item holds: how it is made, its parts, its operations and
    /// the template that applies it.
    /// </summary>
    public class ConDesignData : IConManufacture
    {
        public ManufacturingTypes ManufacturingType { get; set; }
        public List<ConPart> ConParts { get; set; } = new List<ConPart>();
        public string ConnectionTemplate { get; set; }
        public OperationsInfo OperationsInfo { get; set; }
        public string TypologyCode { get; set; }

        /// <summary>How the connection is made: its manufacturing type, parts and template.</summary>
        public IConManufacture Manufacture => this;

        public string GetTemplate()
        {
            return ConnectionTemplate;
        }
    }
}
