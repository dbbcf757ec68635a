using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part061
{
    /// <summary>
    /// The templates a new trimmer project opens with (TrimmerViewModel: the roof's by default, the
    /// floor's and the wall's when the system changes), read from beside the program's assembly as
    /// ModuleSerializer reads them. The view model itself is WPF: the test reads what it merges.
    /// </summary>
    public class TrimmerTemplatesTests
    {
        [Theory]
        [InlineData("2. RoofTemplate H2.xml", typeof(RoofTemplate))]
        [InlineData("5. MezzanineTemplate Mezzanine.xml", typeof(MezzanineTemplate))]
        [InlineData("7. WallTemplate_X3.xml", typeof(WallTemplate))]
        public void ANewTrimmerProjectFindsItsTemplate(string file, System.Type type)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(UniversalModuleDataTemplate).Assembly.Location), "UniversalModuleTemplates", file);
            UniversalModuleDataTemplate template;
            using (var stream = File.OpenRead(path))
            {
                template = (UniversalModuleDataTemplate)new XmlSerializer(typeof(UniversalModuleDataTemplate)).Deserialize(stream);
            }

            // UpdateUniversalData takes the dimensions, the points as relative positions and each
            // member's and loading zone's ends by point id.
            var data = template.Data;
            Assert.IsType(type, data);
            Assert.True(data.Dimensions.X > 0 && data.Dimensions.Y > 0);
            Assert.All(data.Points, p => Assert.InRange(p.X, 0, 1));
            Assert.All(data.Points, p => Assert.InRange(p.Y, 0, 1));
            var ids = data.Points.Select(p => p.Id).ToList();
            Assert.NotEmpty(data.Members);
            Assert.All(data.Members, m => Assert.Subset(ids.ToHashSet(), new[] { m.BeginPoint, m.EndPoint }.Concat(m.LoadWidthLeft.Concat(m.LoadWidthRight).SelectMany(z => new[] { z.BeginPoint, z.EndPoint })).ToHashSet()));
        }
    }
}
