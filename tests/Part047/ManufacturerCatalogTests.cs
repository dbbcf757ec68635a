using System;
using System.IO;
using System.Linq;
using CI.MPRL.MprlModel_v2.Fastener;
using CI.MPRL.MprlModel_v2.Material.Other;
using FluentValidation;
using Newtonsoft.Json;
using PrideZa.MprlModelManufacturers;
using SyneLin.MprlModel;
using SyneLin.MprlModel.StorageManager;
using Xunit;

namespace ZalveVan.Tests.Part047
{
    // The library's stores are opened once per process (StorageFactory.Instance).
    [Collection("Mprl store")]
    public class ManufacturerCatalogTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("vendors").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static string Catalog(string unitSystem, int documentVersion, string anchorName, double diameter) => $@"{{
  ""unitSystem"": ""{unitSystem}"", ""manufacturer"": ""Acme"", ""catalogVersion"": ""2024"", ""documentVersion"": {documentVersion},
  ""epoxyGrades"": [ {{ ""id"": ""33333333-3333-3333-3333-333333333333"", ""name"": ""EP 1"" }} ],
  ""anchorGrades"": [ {{ ""id"": ""22222222-2222-2222-2222-222222222222"", ""name"": ""8.8"", ""e"": 30000, ""g"": 11500, ""poisson"": 0.3,
                       ""unitMass"": 490, ""fUb"": 116, ""fYb"": 92.8, ""elongation"": 0.12 }} ],
  ""anchors"": [ {{ ""id"": ""11111111-1111-1111-1111-111111111111"", ""anchorGradeId"": ""22222222-2222-2222-2222-222222222222"",
                  ""epoxyGradeId"": ""33333333-3333-3333-3333-333333333333"", ""name"": ""{anchorName}"", ""diameter"": {diameter}, ""boreHole"": 0.5625,
                  ""nut"": {{ ""diameter"": 0.75, ""diagonalDiameter"": 0.866, ""height"": 0.4375, ""thickness"": 0.4375 }},
                  ""washerAtHead"": {{ ""thickness"": 0.125 }}, ""area"": 0.196, ""tensileStressArea"": 0.142, ""crackedConcrete"": true }} ]
}}";

        private static ImportFile Import(string json)
        {
            return JsonConvert.DeserializeObject<ImportFile>(json, new JsonSerializerSettings { Converters = { new ImportFileConverter() } });
        }

        [Fact]
        public void ACatalogueIsImportedIntoAnchorsAndGrades()
        {
            ImportFile file = Import(Catalog("Imperial", 1, "M12", 0.5));
            // Imperial values are read in SI: in to m, ksi to Pa, in2 to m2.
            Assert.Equal(0.0127, file.Anchors[0].Diameter, 12);
            Assert.Equal(116 * 6894757.29316836, file.AnchorGrades[0].FUb, 3);
            Assert.Equal(0.142 * 0.0006452, file.Anchors[0].TensileStressArea, 12);
            File.WriteAllText(Path.Combine(dir, "Acme2024.json"), JsonConvert.SerializeObject(file));

            var storage = new JsonStorage { Path = dir };
            Assert.True(storage.Load(true));
            var tree = storage.GetDatabaseTree(new MprlFilter());
            Assert.Equal(new[] { "Anchors", "Anchor grades", "Epoxy grades" }, tree.Select(t => t.TableName));
            Assert.All(tree, t => Assert.Equal("Acme (2024)", t.GroupName));

            IMprlElementHeader anchorHeader = storage.GetTable(tree[0].TableUniqueID).Single();
            var anchor = Assert.IsType<BoltAssemblyMprlSimple>(storage.GetElement(anchorHeader));
            Assert.Equal("Acme 2024 EP 1 8.8 M12", anchor.Name);
            Assert.Equal(0.0127, anchor.Diameter, 12);
            Assert.Equal(tree[1].TableUniqueID, anchor.BoltGradeTableID);

            IMprlElementHeader gradeHeader = storage.SearchElement(new MprlFilter { MaterialFilter = MaterialType.BoltGrade }, "8.8");
            var grade = Assert.IsType<MaterialBoltGradeSimple>(storage.GetElement(gradeHeader));
            Assert.Equal(anchor.BoltGradeID, grade.UniqueElementId);
            Assert.Equal(92.8 * 6894757.29316836, grade.Fyb, 3);

            // A filter that asks for no anchors lists none.
            Assert.Empty(storage.GetDatabaseTree(new MprlFilter { ContainerType = TableContainerType.Material }));
        }

        [Fact]
        public void TheManufacturersStoreOpensOverAVendorsFolder()
        {
            File.WriteAllText(Path.Combine(dir, "Acme2024.json"), JsonConvert.SerializeObject(Import(Catalog("Metric", 1, "M12", 0.012))));

            IStorage storage = StorageFactory.Instance.GetStorage(StorageType.Manufacturers, dir, null);

            Assert.Equal(3, storage.GetDatabaseTree(new MprlFilter()).Count);
            Assert.Equal("8.8", storage.SearchElement(new MprlFilter { MaterialFilter = MaterialType.BoltGrade }, "8.8").Name);
        }

        [Fact]
        public void AnInvalidFieldIsReportedByItsValidator()
        {
            var version = Assert.Throws<ValidationException>(() => Import(Catalog("Metric", 2, "M12", 0.012)));
            Assert.Contains(version.Errors, e => e.PropertyName == nameof(ImportFile.DocumentVersion) && e.ErrorCode == "EqualValidator");

            var name = Assert.Throws<ValidationException>(() => Import(Catalog("Metric", 1, new string('A', 21), 0.012)));
            Assert.Contains(name.Errors, e => e.PropertyName == "Anchors[0].Name");

            var diameter = Assert.Throws<ValidationException>(() => Import(Catalog("Metric", 1, "M12", 0)));
            Assert.Contains(diameter.Errors, e => e.PropertyName == "Anchors[0].Diameter");
        }
    }
}
