/*
 * Plain data record for one item's metadata, filled by JSON deserialization in
 * IdeaSetMetadataSource.
 */
using System;

namespace PrideZa.ConDesignProposer.Common.Dto
{
    public class IdeaItemMetadata
    {
        public Guid Guid { get; set; }
        public string SourceFileName { get; set; }
        public string ConnectionName { get; set; }
    }
}
