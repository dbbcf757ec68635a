using System;
using System.IO;
using System.Xml.Serialization;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.CrossSection.ThinWall;
using CI.StructModel.Libraries.CrossSection.Weld;
using CI.StructModel.Libraries.Material;
using PrideZa.CssData;
using PrideZa.CssData.Data;
using PrideZa.CssData.Factories;
using PrideZa.CssData.Serialization;
using PrideZa.CssData.Shapes;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using WeldTypeCode = SyneLin.Connections.Data.WeldTypeCode;
using Xunit;

namespace ZalveVan.Tests.Part044
{
    // The library store without a file is one per process (StorageFactory.Instance): its tests run one at a time.
    [Collection("Mprl store")]
    public class CssDataTests
    {
        private static readonly MatSteel Steel = new MatSteel { Id = 3, Name = "S 235" };

        internal static CssObjectData ReadBack(CssObjectData data)
        {
            var serializer = new XmlSerializer(typeof(CssObjectData));
            var text = new StringWriter();
            serializer.Serialize(text, data);
            return (CssObjectData)serializer.Deserialize(new StringReader(text.ToString()));
        }

        [Fact]
        public void AModelSectionGivesItsShapeItsValuesMaterialAndParent()
        {
            Guid table = Guid.NewGuid();
            var css = new CrossSectionCFC { Name = "purlin", Width = 0.075, Height = 0.2, Thickness = 0.002, Radius = 0.003, Lip = 0.02, Material = Steel, MPRLName = "C 200x75x2", MprlTableID = table };

            CssInfo info = new CssInfoFactory(new SyneLin.MprlManager.MprlManager()).Create(css);

            Assert.Equal(new ShapeThinWalledC(0.075, 0.2, 0.002, 0.003, 0.02, false), info.Shape);
            Assert.Equal(new[] { new MaterialSlot(MaterialSlotType.Steel, 3) }, info.MaterialSlots);
            Assert.Equal(new CssRef.Mprl(table, "C 200x75x2"), info.Parent);
            Assert.Equal("purlin", info.UserName);
            Assert.Equal("CFC200x75", info.Shape.GetDefaultName(new CssStringFormatter(0.001, 1)));
        }

        [Fact]
        public void ASectionSerializedIsReadBackEqual()
        {
            var css = new CrossSectionWeldedI { FlangeWidth = 0.3, FlangeThickness = 0.02, WebHeight = 0.56, WebThickness = 0.012, MPRLName = "Iw 600", MprlTableID = Guid.NewGuid() };
            css.Components.Items.Add(new CssComponent(new Rectangle2D { Width = 0.3, Height = 0.02 }, Steel));
            css.Welds.Add(new ComponentWeld { WeldType = WeldTypeCode.DoubleFillet, Size = 0.005 });
            css.Welds.Add(new ComponentWeld { WeldType = WeldTypeCode.Fillet, Size = 0.004 });

            CssObjectData data = new CrossSectionSerializer(new SyneLin.MprlManager.MprlManager()).ToSerializable(css);
            CssObjectData read = ReadBack(data);

            var expected = new ShapeSteelWeldedI(0.3, 0.02, 0.56, 0.012, new Weld(WeldType.DoubleFillet, 0.005), new Weld(WeldType.Fillet, 0.004));
            Assert.Equal(expected, data.Shape);
            Assert.Equal(expected, read.Shape);
            Assert.Equal(ShapeSteelWeldedI.Id, read.ShapeType);
            var parent = Assert.IsType<CssObjectDataRef.Mprl>(read.Parent);
            Assert.Equal((css.MprlTableID, "Iw 600"), (parent.TableId, parent.ElementName));
            Assert.Null(read.Component);
        }

        [Fact]
        public void AListOfSectionsIsReadBackItemByItem()
        {
            var angle = new ShapeSteelAngle(0.1, 0.1, 0.01, 0.012, 0.006, false, false);
            var small = new ShapeSteelAngle(0.05, 0.05, 0.005, 0.006, 0.003, false, false);
            var serializer = new XmlSerializer(typeof(System.Collections.Generic.List<CssObjectData>));
            var text = new StringWriter();
            serializer.Serialize(text, new System.Collections.Generic.List<CssObjectData> { new CssObjectData(angle), new CssObjectData(small) });

            var read = (System.Collections.Generic.List<CssObjectData>)serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal(new ICssShape[] { angle, small }, read.ConvertAll(d => d.Shape));
        }

        [Fact]
        public void ASectionIsReadBackEqualWhereTheDecimalSeparatorIsAComma()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var angle = new ShapeSteelAngle(0.1, 0.1, 0.01, 0.012, 0.006, false, false);
                Assert.Equal(angle, ReadBack(new CssObjectData(angle)).Shape);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void AUsersOwnReferenceIsStoredOnlyWhenAskedFor()
        {
            var css = new CrossSection { Name = "user angle", CrossSectionType = CrossSectionType.eLarc, ParentRef = new CssRefData.Custom(Guid.NewGuid(), false) };
            css.Components.Items.Add(new CssComponent(new CssSteelAngle { Width = 0.1, Depth = 0.1, Thickness = 0.01, Rw = 0.012, ToeRadius = 0.006 }, Steel));
            var serializer = new CrossSectionSerializer(new SyneLin.MprlManager.MprlManager());

            Assert.Null(serializer.ToSerializable(css).Parent);
            var kept = Assert.IsType<CssObjectDataRef.Custom>(ReadBack(serializer.ToSerializable(css, new SerializationSettings { IncludeUserRef = true })).Parent);
            Assert.Equal(((CssRefData.Custom)css.ParentRef).Id, kept.Id);
            Assert.Equal(new ShapeSteelAngle(0.1, 0.1, 0.01, 0.012, 0.006, false, false), ReadBack(serializer.ToSerializable(css)).Shape);
        }

        [Fact]
        public void APairOfLibraryProfilesFindsItsComponentInTheLibraryByName()
        {
            var storage = (XamlStorage)StorageFactory.Instance.GetStorage(StorageType.XmlFile, null, null);
            Guid table = MprlDBFactory.CreateElementHeaderTable(storage.StorageData, TableContainerType.CrossSection, "European", "IPE " + Guid.NewGuid(), Guid.Empty);
            ((MprlCssElementHeaderTable)storage.StorageData.FindTable(table)).CrossSectionType = CssType.SteelISection;
            string name = "IPE 200 " + table;
            var profile = new CssIProfile { Name = name, B = 0.1, D = 0.2, tf = 0.0085, tw = 0.0056, UniqueElementId = Guid.NewGuid(), DatabaseTableUniqueId = table };
            QueryTools.AddMprlElement(storage.StorageData, profile, new MprlElementHeader { Name = name, UniqueElementId = profile.UniqueElementId, DatabaseTableUniqueId = table, ElementTableType = TableContainerType.CrossSection });
            var ipe = new CssSteelShapeIrec { Width = 0.1, Height = 0.2, FlangeThickness = 0.0085, WebThickness = 0.0056, Arc = 0.012 };
            var part = new CrossSection { MPRLName = name };
            part.Components.Items.Add(new CssComponent(ipe, Steel));
            var pair = new CrossSection2I { Name = "2 IPE 200", CrossSectionPart1 = part, CrossSectionPart2 = part, DistaceBetweenProfiles = 0.05 };
            pair.Components.Items.Add(new CssComponent(ipe, Steel));

            using var manager = new SyneLin.MprlManager.MprlManager(StorageType.XmlFile);
            var info = Assert.IsType<CssInfoComposed>(new CssInfoFactory(manager).Create(pair));

            Assert.Equal(new CssRef.Mprl(table, name), info.Component);
            var shape = Assert.IsType<ShapeSteelPairI>(info.Shape);
            Assert.Equal((0.1, 0.2, 0.05), (shape.Subshape.Width, shape.Subshape.Height, shape.Distance));
        }
    }
}
