/*
 * Reads item metadata from a JSON file in a folder and caches it after the first read; a missing
 * file or malformed JSON gives an empty list.
 */
using PrideZa.ConDesignProposer.Common.Dto;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace PrideZa.ConDesignProposer.Common.Impl
{
    public class IdeaSetMetadataSource : IIdeaSetMetadataSource
    {
        private string ideaDSFolderPath;
        private string metadataFilename;
        private IEnumerable<IdeaItemMetadata> metadata;
        
        public IdeaSetMetadataSource(string ideaDSFolderPath, string metadataFilename)
        {
            this.ideaDSFolderPath = ideaDSFolderPath;
            this.metadataFilename = metadataFilename;
        }

        /// <summary>
        /// The first access reads the file and later accesses return the cached result, so changes
        /// to the file made after that are not picked up.
        /// </summary>
        public IEnumerable<IdeaItemMetadata> Metadata => metadata ?? (metadata = ReadMetadata());

        private IEnumerable<IdeaItemMetadata> ReadMetadata()
        {
            var metadataPath = Path.Combine(ideaDSFolderPath, metadataFilename);
            if (!File.Exists(metadataPath)) return Array.Empty<IdeaItemMetadata>();

            try
            {
                return JsonConvert.DeserializeObject<IEnumerable<IdeaItemMetadata>>(File.ReadAllText(metadataPath));
            }
            catch (JsonException)
            {
                return Array.Empty<IdeaItemMetadata>();
            }
        }
    }
}
