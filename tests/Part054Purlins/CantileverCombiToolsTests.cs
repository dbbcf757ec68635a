using Pelvilor.CalcController.Combinations;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Xunit;

namespace ZalveVan.Tests.Part054Purlins
{
    public class CantileverCombiToolsTests
    {
        [Fact]
        public void GetLoads_LuxembourgHighSnowWithAccidentals_FilesEachLoadUnderItsCase()
        {
            var data = new CantileverData
            {
                CountryCode = CountryCode.LU,
                DeadLoad = 270, SupplementaryLoad = 50, ImposedLoad = 1000, ImposedLoad2 = 750,
                SnowLoad = 800, SnowData = new SnowLoad { Altitude = 1200 },
                WindPressure = 300, WindUplift = 600,
                IsSnowLoadAccidental = true, SnowLoadAccidental = 1500,
                IsSnowLoadAccidental2 = true, SnowLoadAccidental2 = 1700,
            };

            var loads = data.GetLoads();

            Assert.Equal(270, loads[TypeOfLoadCase.DLr]);
            Assert.Equal(50, loads[TypeOfLoadCase.AL]);
            Assert.Equal(1000, loads[TypeOfLoadCase.ILh]);
            Assert.Equal(750, loads[TypeOfLoadCase.ILe]);
            Assert.Equal(800, loads[TypeOfLoadCase.SN2]);
            Assert.False(loads.ContainsKey(TypeOfLoadCase.SN1));
            Assert.Equal(300, loads[TypeOfLoadCase.WPr]);
            Assert.Equal(-600, loads[TypeOfLoadCase.WUr]);
            Assert.Equal(1500, loads[TypeOfLoadCase.SAd1]);
            Assert.Equal(1700, loads[TypeOfLoadCase.SAd2]);
        }

        [Fact]
        public void GetLoads_WithoutSnowDataOrAccidentals_UsesLowSnowAndOneImposedLoad()
        {
            var data = new CantileverData { CountryCode = CountryCode.DE, ImposedLoad = 1000, ImposedLoad2 = 750, SnowLoad = 800 };

            var loads = data.GetLoads();

            Assert.Equal(800, loads[TypeOfLoadCase.SN1]);
            Assert.False(loads.ContainsKey(TypeOfLoadCase.ILe));
            Assert.False(loads.ContainsKey(TypeOfLoadCase.SAd1));
            Assert.Equal(6, loads.Count);
        }

        [Fact]
        public void CanBeAccidental_ExcludesTheListedCountriesOfEachCase()
        {
            Assert.False(new CantileverData { CountryCode = CountryCode.HU }.CanBeAccidentalExsd());
            Assert.True(new CantileverData { CountryCode = CountryCode.HU }.CanBeAccidentalExsf());
            Assert.True(new CantileverData { CountryCode = CountryCode.De }.CanBeAccidentalExsd());
            Assert.False(new CantileverData { CountryCode = CountryCode.De }.CanBeAccidentalExsf());
        }
    }
}
