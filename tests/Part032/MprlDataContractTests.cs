using CI.StructModel.Libraries.Material.American;
using CI.StructModel.Libraries.Material.ECEN;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Mat.Concrete;
using SyneLin.MprlModel.Material.RUS;
using SyneLin.MprlModel.Mat.Weld;
using SyneLin.MprlModel.SteelStrands;
using SyneLin.MprlModel.Tables;
using Xunit;

namespace ZalveVan.Tests.Part032
{
    public class MprlDataContractTests
    {
        private static T RoundTrip<T>(IMprlElement element) where T : class
        {
            MprlElementData data = MprlDataContractFactory.CreateMprlElementData(element, true);
            return Assert.IsType<T>(MprlElementDataConverter.ConvertMprlElementData(data));
        }

        [Fact]
        public void AMaterialGoesToItsDataContractAndBack()
        {
            var concrete = (MprlMaterialConcreteECEN)new MprlElementFactory().CreateMprlMaterial(MaterialType.mtConcrete, CI.CountryCode.ECEN);
            concrete.Name = "C30/37";
            concrete.UniqueElementId = System.Guid.NewGuid();
            concrete.Fck = 30e6;
            concrete.E = 33e9;
            concrete.UnitMass = 2500;
            concrete.CementClass = ConcCementClass.R;
            concrete.AggregateType = ConcAggregateType.Basalt;
            concrete.SilicaFume = true;

            var read = RoundTrip<MprlMaterialConcreteECEN>(concrete);
            Assert.Equal("C30/37", read.Name);
            Assert.Equal(concrete.UniqueElementId, read.UniqueElementId);
            Assert.Equal(30e6, read.Fck);
            Assert.Equal(33e9, read.E);
            Assert.Equal(ConcCementClass.R, read.CementClass);
            Assert.Equal(ConcAggregateType.Basalt, read.AggregateType);
            Assert.True(read.SilicaFume);
        }

        [Fact]
        public void CodeValuesAndRelaxationTablesComeBack()
        {
            var weld = new MprlWeldingMaterialRUS { Name = "E42", Fu = 410e6, FlatPosition = true, WeldingType = WeldingTypeSNIP.Friction };
            var readWeld = RoundTrip<MprlWeldingMaterialRUS>(weld);
            Assert.Equal(WeldingTypeSNIP.Friction, readWeld.WeldingType);
            Assert.True(readWeld.FlatPosition);

            var table = new MprlRelaxationTableACI();
            var ratio = new MprlRatioRelaxationTable { Ratio = 0.7, FinalRelaxation = 0.025 };
            ratio.DeltaTable.Add(new MprlRatioDeltaTable { DeltaT = 1000, RelativeRelaxation = 0.6 });
            table.RatioTable.Add(ratio);
            var strand = new MprlSteelStrandsACI
            {
                Name = "Grade 270", NumberOfWires = 7, Diameter = 0.0127, Area = 98.7e-6, Fpu = 1860e6, Fpy = 1670e6,
                Type = PrestressSteelTypeACI.Strand, RelaxationTable = table,
                RelaxationUser = new MprlRelaxationUserACI { RelaxationClass = RelaxationClassTypeACI.Class2, Ro1000 = 2.5 },
            };

            var read = RoundTrip<MprlSteelStrandsACI>(strand);
            Assert.Equal(7, read.NumberOfWires);
            Assert.Equal(1860e6, read.Fpu);
            Assert.Equal(PrestressSteelTypeACI.Strand, read.Type);
            Assert.Equal(0.025, read.RelaxationTable.RatioTable[0].FinalRelaxation);
            Assert.Equal(0.6, read.RelaxationTable.RatioTable[0].DeltaTable[0].RelativeRelaxation);
            Assert.Equal(RelaxationClassTypeACI.Class2, read.RelaxationUser.RelaxationClass);
        }

        [Fact]
        public void AnElementWithoutAContractGivesNone()
        {
            Assert.Null(MprlDataContractFactory.CreateMprlElementData(new CssAngle(), false));
        }
    }
}
