using System;
using SyneLin.MprlClient.ViewModel;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlModel.Mat.BoltGrade;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using Xunit;

namespace ZalveVan.Tests.Part031
{
    // The user's store is one per process (StorageFactory.Instance).
    [Collection("Mprl store")]
    public class BoltAssemblyVMTests
    {
        private static IMprlElementHeader Add(MprlDBRoot root, Guid table, TableContainerType type, IMprlElement element)
        {
            element.UniqueElementId = Guid.NewGuid();
            element.DatabaseTableUniqueId = table;
            var header = new MprlElementHeader { Name = element.Name, UniqueElementId = element.UniqueElementId, DatabaseTableUniqueId = table, ElementTableType = type };
            QueryTools.AddMprlElement(root, element, header);
            return header;
        }

        [Fact]
        public void AnAssemblysPartsAreFoundInTheirTablesAndAChosenPartIsKeptByItsTableAndId()
        {
            var storage = new XamlStorage(StorageType.XmlFile, null);
            MprlDBRoot root = storage.StorageData;
            Guid bolts = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.Fastener, "ISO", "Bolts", Guid.Empty);
            Guid nuts = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.Fastener, "ISO", "Nuts", Guid.Empty);
            Guid grades = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.Material, "EN", "Bolt grades", Guid.Empty);
            IMprlElementHeader m16 = Add(root, bolts, TableContainerType.Fastener, new Bolt { Name = "M16" });
            Add(root, bolts, TableContainerType.Fastener, new Bolt { Name = "M20" });
            IMprlElementHeader nut = Add(root, nuts, TableContainerType.Fastener, new Nut { Name = "M16 nut" });
            IMprlElementHeader grade = Add(root, grades, TableContainerType.Material, new MaterialBoltGrade { Name = "8.8" });
            var assembly = new BoltAssembly
            {
                Name = "M16 8.8",
                SelectedBoltTableID = bolts,
                SelectedBoltID = m16.UniqueElementId,
                BoltGradeTableID = grades,
                BoltGradeID = grade.UniqueElementId,
            };

            var vm = new BoldAssemblyVM(assembly, storage);
            vm.SelectedNut = nut;

            Assert.Equal("M16", vm.SelectedBolt);
            Assert.Same(grade, vm.BoltGrade);
            Assert.Equal(nuts, assembly.SelectedNutTableID);
            Assert.Equal(nut.UniqueElementId, assembly.SelectedNutID);
            Assert.Same(nut, vm.SelectedNut);
        }

        [Fact]
        public void AGradeKeptInTheUsersTablesIsFound()
        {
            var storage = new XamlStorage(StorageType.XmlFile, null);
            Guid bolts = MprlDBFactory.CreateElementHeaderTable(storage.StorageData, TableContainerType.Fastener, "ISO", "Bolts", Guid.Empty);
            IMprlElementHeader m16 = Add(storage.StorageData, bolts, TableContainerType.Fastener, new Bolt { Name = "M16" });
            // The user's store is read from the user's folder once; the grade is added to it in memory only.
            MprlDBRoot user = ((XamlStorage)StorageManager.Instance.GetStorageByType(StorageType.User)).StorageData;
            Guid grades = MprlDBFactory.CreateElementHeaderTable(user, TableContainerType.Material, "Mine", "Grades " + Guid.NewGuid(), Guid.Empty);
            IMprlElementHeader grade = Add(user, grades, TableContainerType.Material, new MaterialBoltGrade { Name = "8.8" });

            var vm = new BoldAssemblyVM(new BoltAssembly { SelectedBoltTableID = bolts, SelectedBoltID = m16.UniqueElementId, BoltGradeTableID = grades, BoltGradeID = grade.UniqueElementId }, storage);

            Assert.Same(grade, vm.BoltGrade);
            Assert.Equal("M16", vm.SelectedBolt);
        }
    }
}
