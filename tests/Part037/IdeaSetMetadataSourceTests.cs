using System;
using System.IO;
using System.Linq;
using PrideZa.ConDesignProposer.Common.Impl;
using Xunit;

namespace ZalveVan.Tests.Part037
{
    public class IdeaSetMetadataSourceTests
    {
        [Fact]
        public void DesignSetMetadataIsReadFromItsFileAndAMissingOrBrokenFileGivesNone()
        {
            string folder = Path.Combine(Path.GetTempPath(), "i15-metadata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var id = Guid.NewGuid();
                File.WriteAllText(Path.Combine(folder, "set.json"), "[{\"Guid\":\"" + id + "\",\"SourceFileName\":\"fin.ideaCon\",\"ConnectionName\":\"FP1\"}]");
                File.WriteAllText(Path.Combine(folder, "broken.json"), "[{\"Guid\":");

                var item = Assert.Single(new IdeaSetMetadataSource(folder, "set.json").Metadata);
                Assert.Equal((id, "fin.ideaCon", "FP1"), (item.Guid, item.SourceFileName, item.ConnectionName));
                Assert.Empty(new IdeaSetMetadataSource(folder, "missing.json").Metadata);
                Assert.Empty(new IdeaSetMetadataSource(folder, "broken.json").Metadata);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
