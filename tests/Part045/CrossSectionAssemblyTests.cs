using System;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.CrossSection.Weld;
using CI.StructModel.Libraries.Material;
using PrideZa.CssData.Serialization;
using PrideZa.CssData.Shapes;
using PrideZa.CssShapes;
using PrideZa.CssShapes.Conversion;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using WeldTypeCode = SyneLin.Connections.Data.WeldTypeCode;
using Xunit;

namespace ZalveVan.Tests.Part045
{
    // The library store without a file is one per process (StorageFactory.Instance): its tests run one at a time.
    [Collection("Mprl store")]
    public class CrossSectionAssemblyTests
    {
        private static readonly MatSteel Steel = new MatSteel { Id = 1, Name = "S 355" };

        private static CssObjectData Stored(ICssShape shape, CssObjectDataRef parent = null) => Part044.CssDataTests.ReadBack(new CssObjectData(shape) { Parent = parent });

        [Fact]
        public void AStoredSectionIsReadAndAssembledWithItsSectionValues()
        {
            var ipe200 = new ShapeSteelI(0.1, 0.2, 0.0085, 0.0056, 0, 0.012, 0);
            var assembler = new CrossSectionDeserializer(new SyneLin.MprlManager.MprlManager(), null).Deserialize(Stored(ipe200));

            Assert.Equal(new[] { MaterialType.SteelMetal }, assembler.MaterialSlotTypes);
            ICrossSection css = assembler.Create(new IMaterial[] { Steel });

            Assert.Equal("I200x100", css.Name);
            Assert.Equal((CrossSectionType.eIarc, FabricationType.Hot), (css.CrossSectionType, css.Fabrication));
            Assert.Same(Steel, css.Components.Items.Single().Material);
            // The tables give IPE 200: A 28.48 cm2, Iy 1943 cm4, Iz 142.4 cm4, Wpl,y 220.6 cm3, It 6.98 cm4.
            ICssCharacteristics values = css.CssCharact;
            Assert.Equal(28.48e-4, values.A, 0.01e-4);
            Assert.Equal(1943e-8, values.Ix, 3e-8);
            Assert.Equal(142.4e-8, values.Iy, 0.5e-8);
            Assert.Equal(220.6e-6, values.Wpl1, 0.5e-6);
            Assert.Equal(6.98e-8, values.It, 0.2e-8);
        }
    

        [Fact]
        public void AWeldedShapeTakesItsWeldMaterialsBySlot()
        {
            var weld = new MatSteel { Id = 7, Name = "weld" };
            var shape = new ShapeSteelWeldedI(0.3, 0.02, 0.56, 0.012, new Weld(WeldType.DoubleFillet, 0.005), new Weld(WeldType.Fillet, 0.004));
            var assembler = new CrossSectionDeserializer(new SyneLin.MprlManager.MprlManager(), null).Deserialize(Stored(shape));

            Assert.Equal(new[] { MaterialType.SteelMetal, MaterialType.WeldJoined, MaterialType.WeldJoined }, assembler.MaterialSlotTypes);
            Assert.Throws<ArgumentException>(() => assembler.Create(new IMaterial[] { Steel }));
            ICrossSection css = assembler.Create(new IMaterial[] { Steel, weld, null });

            Assert.Equal(2 * 0.3 * 0.02 + 0.56 * 0.012, css.CssCharact.A, 1e-9);
            var welds = css.Welds.Cast<ComponentWeld>().ToList();
            Assert.Equal(new[] { (WeldTypeCode.DoubleFillet, 0.005), (WeldTypeCode.Fillet, 0.004) }, welds.Select(w => (w.WeldType, w.Size)));
            Assert.Same(weld, welds[0].Material);
            Assert.Null(welds[1].Material);
            Assert.All(welds, w => Assert.Same(css.Components.Items[2], w.ConnectedParts[1]));
        }

        [Fact]
        public void AStoredLibrarySectionIsBuiltFromTheLibrarysDimensions()
        {
            var storage = (XamlStorage)StorageFactory.Instance.GetStorage(StorageType.XmlFile, null, null);
            Guid table = MprlDBFactory.CreateElementHeaderTable(storage.StorageData, TableContainerType.CrossSection, "European", "HEA " + Guid.NewGuid(), Guid.Empty);
            string name = "HEA 200 " + table;
            var profile = new CssIProfile { Name = name, B = 0.2, D = 0.19, tf = 0.01, tw = 0.0065, rw = 0.018, UniqueElementId = Guid.NewGuid(), DatabaseTableUniqueId = table };
            QueryTools.AddMprlElement(storage.StorageData, profile, new MprlElementHeader { Name = name, UniqueElementId = profile.UniqueElementId, DatabaseTableUniqueId = table, ElementTableType = TableContainerType.CrossSection });
            using var manager = new SyneLin.MprlManager.MprlManager(StorageType.XmlFile);
            // The stored shape's own dimensions are not the library's: the library's are taken.
            var stored = Stored(new ShapeSteelI(0.1, 0.1, 0.005, 0.005, 0, 0, 0), new CssObjectDataRef.Mprl(table, name));

            ICrossSection css = new CrossSectionDeserializer(manager, null).Deserialize(stored).Create(new IMaterial[] { Steel });

            Assert.Equal((name, table, FabricationType.Hot), (css.MPRLName, css.MprlTableID, css.Fabrication));
            // HEA 200 in the tables: A 53.83 cm2.
            Assert.Equal(53.83e-4, css.CssCharact.A, 0.01e-4);
            Assert.Equal(new CssRefData.Mprl(table, name), css.ParentRef);
        }

        [Fact]
        public void AColdFormedSectionsValuesFollowItsCentreline()
        {
            var shape = new ShapeThinWalledC(0.075, 0.2, 0.002, 0.003, 0.02, false);
            ICrossSection css = new CrossSectionDeserializer(new SyneLin.MprlManager.MprlManager(), null).Deserialize(Stored(shape)).Create(new IMaterial[] { Steel });

            // The centreline: web 198, flanges 73, lips 19 mm, each of the four bends (mean radius
            // 4 mm) shorter than its corner by (2 - pi / 2) 4 mm.
            double length = 0.198 + 2 * 0.073 + 2 * 0.019 - 4 * (2 - Math.PI / 2) * 0.004;
            Assert.Equal(FabricationType.CF, css.Fabrication);
            Assert.Equal(length * 0.002, css.CssCharact.A, 0.5e-6);
            Assert.Equal(length * Math.Pow(0.002, 3) / 3, css.CssCharact.It, 1e-12);
        }

        [Fact]
        public void AGeneralSectionIsMovedToItsStoredCentroid()
        {
            // One 0.2 x 0.4 rectangle placed 0.3 to the right: its stored centroid stands there too.
            var component = new GeneralCrossSectionShapeData.Component { Id = 1, Name = "R", Shape = new ShapeConcreteRectangle(0.2, 0.4), OffsetY = 0.3 };
            var data = new GeneralCrossSectionShapeData([component], new GeneralCrossSectionShapeData.GcssCharacteristics { A = 0.08, Cgx = 0.3 }, []);

            ICrossSection css = new PrideZa.CssData.Data.CssInfoGeneral(new ShapeSteelGcss(data), []).ToSM(new IMaterial[] { Steel }, "G", null);

            var region = (ParametricRegion2D)css.Components.Items.Single().Geometry;
            Assert.Equal((0.0, 0.0), (region.OffsetY, region.OffsetZ));
        }

        [Fact]
        public void ATCutNamedWithBracketsInsideTakesTheWholeInnerNameAsItsLibraryName()
        {
            var shape = new ShapeSteelTICut(new ShapeSteelI(0.3, 0.3, 0.019, 0.011, 0, 0.027, 0), 0.15, false);

            ICrossSection css = new PrideZa.CssData.Data.CssInfo(shape, []).ToSM(new IMaterial[] { Steel }, "T(HEB300(S355))", null);

            Assert.Equal("HEB300(S355)", ((CrossSectionTI)css).CrossSection.MPRLName);
        }
    }
}
