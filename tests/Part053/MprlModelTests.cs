using System;
using System.Linq;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.CrossSections.Characteristics;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.Material.Steel;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Xml;
using Xunit;

namespace ZalveVan.Tests.Part053
{
    public class MprlModelTests
    {
        private static MprlElementData SteelData(params (string name, object value)[] values)
        {
            var data = new MprlElementData { Name = "S 355", UniqueElementId = Guid.NewGuid() };
            foreach (var (name, value) in values)
                data.Data.Add(new PropertyDescriptor { Name = name, Value = value });
            return data;
        }

        private static readonly (string, object)[] Common =
        {
            ("IMprlMaterial.MaterialType", "Steel"), ("IMprlMaterial.CountryCode", "ECEN"),
            ("IMprlMaterial.E", 210e9), ("IMprlMaterial.G", 81e9), ("IMprlMaterial.Poisson", 0.3),
            ("IMprlMaterial.SpecificHeat", 600.0), ("IMprlMaterial.ThermalConductivity", 45.0),
            ("IMprlMaterial.ThermalExpansion", 1.2e-5), ("IMprlMaterial.UnitMass", 7850.0),
        };

        [Fact]
        public void LibraryTablesHoldElementsAndTheirDataBecomesTypedElements()
        {
            MprlDBRoot root = MprlDBFactory.CreateDBRoot();
            Guid steelTable = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.Material, "EN 10025", "Steel", Guid.Empty);
            Guid cssTable = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.CrossSection, "European", "HEA", Guid.Empty);

            // A table asked for again by name is the same table; one container per kind.
            Assert.Equal(steelTable, MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.Material, "EN 10025", "Steel", Guid.Empty));
            Assert.Equal(2, root.TableTypeContainerList.Count);
            var table = root.TableTypeContainerList.Single(c => c.ContainerType == TableContainerType.Material).Groups.Single().Tables.Single();
            Assert.IsType<MprlMaterialElementHeaderTable>(table);
            Assert.IsType<MprlCssElementHeaderTable>(root.TableTypeContainerList.Single(c => c.ContainerType == TableContainerType.CrossSection).Groups.Single().Tables.Single(t => t.UniqueTableID == cssTable));

            MprlElementData data = SteelData(Common.Concat(new (string, object)[]
            {
                ("IMprlMaterialSteelECEN.fu", 490e6), ("IMprlMaterialSteelECEN.fy", 355e6),
                ("IMprlMaterialSteelECEN.fu40", 470e6), ("IMprlMaterialSteelECEN.fy40", 335e6),
            }).ToArray());
            data.DatabaseTableUniqueId = steelTable;

            var steel = Assert.IsType<MprlMaterialSteelECEN>(MprlElementDataConverter.ConvertMprlElementData(data));
            root.MaterialIndex.Add(steel);
            table.Elements.Add(new MprlElementHeader { Name = steel.Name, UniqueElementId = steel.UniqueElementId, DatabaseTableUniqueId = steelTable, ElementTableType = TableContainerType.Material });

            var read = (IMprlMaterialSteelECEN)root.MaterialIndex[table.Elements[0].UniqueElementId];
            Assert.Equal("S 355", read.Name);
            Assert.Equal(355e6, read.fy);
            Assert.Equal(335e6, read.fy40);
            Assert.Equal(7850.0, read.UnitMass);
            Assert.Equal(CI.CountryCode.ECEN, read.CountryCode);
            Assert.Equal(steelTable, read.DatabaseTableUniqueId);
            // The overstrength factors the data leaves out take their default.
            Assert.Equal(1.25, read.GammaOVfy);
        }

        [Fact]
        public void TheThermalValuesOfAWeldMaterialRecordAreRead()
        {
            var weld = (IMprlMaterial)MprlElementDataConverter.ConvertMprlElementData(SteelData(Common.Select(c => c.Item1 == "IMprlMaterial.MaterialType" ? (c.Item1, "Welding") : c).Concat(new (string, object)[]
            {
                ("IMprlWeldingMaterial.Fu", 490e6), ("IMprlWeldingMaterialECEN.UseBetaWMod", false), ("IMprlWeldingMaterialECEN.BetaW", 0.9), ("IMprlWeldingMaterialECEN.BetaWMod", 0.9),
            }).ToArray()));
            Assert.Equal(600.0, weld.SpecificHeat);
            Assert.Equal(45.0, weld.ThermalConductivity);
            Assert.Equal(1.2e-5, weld.ThermalExpansion);
        }

        [Fact]
        public void DataLackingARequiredValueGivesNoElement()
        {
            Assert.Null(MprlElementDataConverter.ConvertMprlElementData(SteelData(Common.Concat(new (string, object)[]
            {
                ("IMprlMaterialSteelECEN.fu", 490e6), ("IMprlMaterialSteelECEN.fy", 355e6), ("IMprlMaterialSteelECEN.fu40", 470e6),
            }).ToArray())));

            // A code with no steel class of its own gives no element either.
            var data = SteelData(Common.Select(c => c.Item1 == "IMprlMaterial.CountryCode" ? (c.Item1, "GFRP") : c).ToArray());
            Assert.Null(MprlElementDataConverter.ConvertMprlElementData(data));
        }

        [Fact]
        public void CharacteristicsAreStoredAndReadByTheDataContractSerializer()
        {
            var characteristics = new MprlCssCharacteristics { A = 2.0, Iy = 5.0, Iz = 3.0 };
            var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(MprlCssCharacteristics));
            using var stream = new System.IO.MemoryStream();
            serializer.WriteObject(stream, characteristics);
            stream.Position = 0;
            var read = (MprlCssCharacteristics)serializer.ReadObject(stream);
            Assert.Equal((2.0, 3.0), (read.A, read.Iz));
            Assert.Equal(Math.Sqrt(1.5), read.rz, 12);
        }

        [Fact]
        public void PrincipalInertiasOfACrossSection()
        {
            CssAngle angle = (CssAngle)MprlCrossSectionFactory.CreateMprlElement(CssType.Angle);
            Assert.Equal("---", angle.Name);
            var c = (MprlCssCharacteristics)angle.Characteristics;
            c.A = 2.0; c.Iy = 5.0; c.Iz = 3.0; c.Iyz = 0.0;
            Assert.Equal(5.0, c.I1, 12);
            Assert.Equal(3.0, c.I2, 12);
            Assert.Equal(Math.Sqrt(2.5), c.r1, 12);

            c.Iz = 5.0; c.Iyz = 1.0;
            Assert.Equal(6.0, c.I1, 12);
            Assert.Equal(4.0, c.I2, 12);
            Assert.Equal(-Math.PI / 4, c.Alpha, 12);

            c.Iyz = 0.0;
            Assert.Equal(0.0, c.Alpha);
        }
    }
}
