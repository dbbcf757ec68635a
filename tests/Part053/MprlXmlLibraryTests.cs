using System;
using System.IO;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material.Steel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using Xunit;

namespace ZalveVan.Tests.Part053
{
    public class MprlXmlLibraryTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("mprlxml").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static IMprlElementHeader Add(MprlDBRoot root, Guid table, TableContainerType type, IMprlElement element)
        {
            element.UniqueElementId = Guid.NewGuid();
            element.DatabaseTableUniqueId = table;
            var header = new MprlElementHeader { Name = element.Name, UniqueElementId = element.UniqueElementId, DatabaseTableUniqueId = table, ElementTableType = type };
            QueryTools.AddMprlElement(root, element, header);
            return header;
        }

        [Fact]
        public void ALibraryIsReadFromItsXmlIntoElements()
        {
            string path = Path.Combine(dir, "library.xml");
            var written = new XamlStorage(StorageType.XmlFile, path);
            Guid hea = MprlDBFactory.CreateElementHeaderTable(written.StorageData, TableContainerType.CrossSection, "European", "HEA", Guid.Empty);
            Guid steel = MprlDBFactory.CreateElementHeaderTable(written.StorageData, TableContainerType.Material, "EN", "Steel", Guid.Empty);
            var profile = new CssIProfile { Name = "HEA 200", B = 0.2, D = 0.19, tf = 0.01, tw = 0.0065 };
            profile.Characteristics.A = 5.38e-3;
            Add(written.StorageData, hea, TableContainerType.CrossSection, profile);
            // A material imported as its data contract is given out as its typed element.
            var s355 = new MprlMaterialSteelECEN { Name = "S 355", fy = 355e6, fu = 490e6, fy40 = 335e6, fu40 = 470e6, E = 210e9, G = 81e9, Poisson = 0.3, UnitMass = 7850 };
            IMprlElementHeader steelHeader = Add(written.StorageData, steel, TableContainerType.Material, MprlDataContractFactory.CreateMprlElementData(s355, true));
            written.Save();

            var read = new XamlStorage(StorageType.XmlFile, path);
            Assert.True(read.Load());
            Assert.Equal(new[] { "HEA", "Steel" }, read.GetDatabaseTree(new MprlFilter()).Select(t => t.TableName));

            var readProfile = Assert.IsType<CssIProfile>(read.GetElement(read.GetTable(hea).Single()));
            Assert.Equal("HEA 200", readProfile.Name);
            Assert.Equal(0.19, readProfile.D);
            Assert.Equal(0.0065, readProfile.tw);
            Assert.Equal(5.38e-3, readProfile.Characteristics.A);
            Assert.Equal(CssType.I_Profile, readProfile.CrossSectionType);

            IMprlElementHeader found = read.SearchElement(new MprlFilter { ContainerType = TableContainerType.Material }, "S 355");
            Assert.Equal(steelHeader.UniqueElementId, found.UniqueElementId);
            var readSteel = Assert.IsType<MprlMaterialSteelECEN>(read.GetElement(found));
            Assert.Equal(355e6, readSteel.fy);
            Assert.Equal(7850, readSteel.UnitMass);
        }

        [Fact]
        public void TablesAreMovedAndRemovedWithTheirElements()
        {
            var storage = new XamlStorage(StorageType.XmlFile, null);
            MprlDBRoot root = storage.StorageData;
            Guid hea = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.CrossSection, "European", "HEA", Guid.Empty);
            Guid ipe = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.CrossSection, "Other", "IPE", Guid.Empty);
            IMprlElementHeader header = Add(root, hea, TableContainerType.CrossSection, new CssIProfile { Name = "HEA 100" });
            var groups = root.TableTypeContainerList.Single().Groups;

            QueryTools.MoveTable(root, hea, groups[1].GroupID);
            Assert.Empty(groups[0].Tables);
            Assert.Equal(2, groups[1].Tables.Count);
            Assert.NotNull(storage.GetElement(header));

            root.RemoveTableGroup(groups[1].GroupID);
            Assert.Null(root.GetTable(hea));
            Assert.Null(root.GetTable(ipe));
            Assert.Empty(root.CrossSectionIndex);
        }
    }
}
