using System;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Mat.BoltGrade;
using SyneLin.MprlModel.Material.Steel;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using Xunit;

namespace ZalveVan.Tests.Part015
{
    // The library store without a file is one per process (StorageFactory.Instance): its tests run one at a time.
    [Collection("Mprl store")]
    public class MprlManagerTests
    {
        [Fact]
        public void TheManagerFindsElementsByNameInATableOrByFilter()
        {
            // The XML kind without a file is the one store no other test opens.
            var storage = (XamlStorage)StorageFactory.Instance.GetStorage(StorageType.XmlFile, null, null);
            Guid table = MprlDBFactory.CreateElementHeaderTable(storage.StorageData, TableContainerType.Material, "EN 10025", "Steel " + Guid.NewGuid(), Guid.Empty);
            ((MprlMaterialElementHeaderTable)storage.StorageData.FindTable(table)).MaterialType = MaterialType.Steel;
            var steel = new MprlMaterialSteelECEN { Name = "S 460 " + table, fy = 460e6, UniqueElementId = Guid.NewGuid(), DatabaseTableUniqueId = table };
            QueryTools.AddMprlElement(storage.StorageData, steel, new MprlElementHeader { Name = steel.Name, UniqueElementId = steel.UniqueElementId, DatabaseTableUniqueId = table, ElementTableType = TableContainerType.Material });

            using var manager = new SyneLin.MprlManager.MprlManager(StorageType.XmlFile);
            var inTable = Assert.IsType<MprlMaterialSteelECEN>(manager.GetMprlElement(steel.Name, table));
            Assert.Equal(460e6, inTable.fy);
            Assert.Equal(steel.UniqueElementId, manager.GetMprlElement(steel.Name, Guid.Empty, new MprlFilter { MaterialFilter = MaterialType.Steel }).UniqueElementId);
            Assert.Null(manager.GetMprlElement(steel.Name, Guid.Empty, new MprlFilter { MaterialFilter = MaterialType.Concrete }));
            Assert.Null(manager.GetMprlElement("S 275", table));
            Assert.Single(manager.GetMprlElementsFromTable(table));
        }

        [Fact]
        public void ADefaultManagerFindsTheShippedSteelsAndBoltGrades()
        {
            using var manager = new SyneLin.MprlManager.MprlManager();
            var steel = Assert.IsType<MprlMaterialSteelECEN>(manager.GetMprlElement("S 235", Guid.Empty, new MprlFilter { MaterialFilter = MaterialType.Steel, CountryCodeFilter = CI.CountryCode.ECEN }));
            Assert.Equal((235e6, 360e6, 210e9), (steel.fy, steel.fu, steel.E));
            var grade = Assert.IsType<MaterialBoltGrade>(manager.GetMprlElement("8.8", Guid.Empty, new MprlFilter { MaterialFilter = MaterialType.BoltGrade }));
            Assert.Equal((640e6, 800e6), (grade.Fyb, grade.Fub));
            // A bolt grade is no steel.
            Assert.Null(manager.GetMprlElement("8.8", Guid.Empty, new MprlFilter { MaterialFilter = MaterialType.Steel }));
        }
    }
}
