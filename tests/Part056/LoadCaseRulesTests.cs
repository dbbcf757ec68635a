using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Xunit;
using FloorArea = Pelvilor.DataModel.MezzanineFloors.LoadingArea;

namespace ZalveVan.Tests.Part056
{
    public class LoadCaseRulesTests
    {
        [Fact]
        public void UserLoadCaseMapsToTheInternalCaseByCountryAreaAndSnow()
        {
            Assert.Equal(TypeOfLoadCase.ILh, TypeOfUILoadCase.IL.GetTypeOfLoadCase(false, CountryCode.Cz));
            Assert.Equal(TypeOfLoadCase.ILe, TypeOfUILoadCase.IL.GetTypeOfLoadCase(false, CountryCode.Br));
            Assert.Equal(TypeOfLoadCase.ILcd, TypeOfUILoadCase.IL.GetTypeOfLoadCase(false, CountryCode.Br, FloorArea.ShoppingArea));
            Assert.Equal(TypeOfLoadCase.ILh, TypeOfUILoadCase.IL2.GetTypeOfLoadCase(false, CountryCode.Br));
            Assert.Equal(TypeOfLoadCase.SN1, TypeOfUILoadCase.SN.GetTypeOfLoadCase(true, CountryCode.Cz));
            Assert.Equal(TypeOfLoadCase.SN2, TypeOfUILoadCase.SN.GetTypeOfLoadCase(false, CountryCode.Cz));
            Assert.Equal(TypeOfLoadCase.PILab, TypeOfUILoadCase.PIL.GetTypeOfLoadCase(false, CountryCode.Br, FloorArea.LivingArea));
            Assert.True(TypeOfLoadCase.PAL.IsPermanent());
            Assert.False(TypeOfLoadCase.SN1.IsPermanent());
            Assert.True(TypeOfLoadCase.PWU.IsUplift());
        }

        [Fact]
        public void PointForcesGiveTheirLoadCasesOncePerSystem()
        {
            var forces = new List<PointForce>
            {
                new PointForce { Value = 1, TypeOfLoadCase01 = TypeOfUILoadCase.PDL, Value2 = 2, TypeOfLoadCase02 = TypeOfUILoadCase.PSN },
                new PointForce { Value = 3, TypeOfLoadCase01 = TypeOfUILoadCase.PDL, Value2 = 0, TypeOfLoadCase02 = TypeOfUILoadCase.PIL },
            };
            var roof = new UniversalData { UniversalDataSystem = UniversalDataSystem.Roof, IsLoadForces = true, PointForces = forces };
            var wall = new UniversalData { UniversalDataSystem = UniversalDataSystem.Wall, IsLoadForces = true, PointForces = forces };
            var floor = new UniversalData { UniversalDataSystem = UniversalDataSystem.Floor, CountryCode = CountryCode.Br, IsLoadForces = true, PointForces = forces };

            Assert.Equal(new[] { TypeOfLoadCase.PDL, TypeOfLoadCase.PSN }, roof.GetAvailablePFLoadCases(LoadingArea.LivingArea));
            Assert.Equal(new[] { TypeOfLoadCase.PWP, TypeOfLoadCase.PWU, TypeOfLoadCase.PWP }, wall.GetAvailablePFLoadCases(LoadingArea.LivingArea));
            Assert.Equal(new[] { TypeOfLoadCase.PDL, TypeOfLoadCase.PILcd, TypeOfLoadCase.PLL }, floor.GetAvailablePFLoadCases(LoadingArea.ShoppingArea));
            roof.IsLoadForces = false;
            Assert.Empty(roof.GetAvailablePFLoadCases(LoadingArea.LivingArea));
        }
    }
}
