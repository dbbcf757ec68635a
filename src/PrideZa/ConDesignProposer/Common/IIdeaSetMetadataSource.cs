using PrideZa.ConDesignProposer.Common.Dto;
using System.Collections.Generic;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// Reads metadata from file in human-readable format
    /// </summary>
    public interface IIdeaSetMetadataSource
    {
        /// <summary>
        /// Metadata from file.
        /// </summary>
        IEnumerable<IdeaItemMetadata> Metadata { get; }
    }
}
