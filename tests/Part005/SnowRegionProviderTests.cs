using Pelvilor.ClimaLoads.Services;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;
using Xunit;

namespace ZalveVan.Tests.Part005
{
    public class SnowRegionProviderTests
    {
        [Fact]
        public void SetDefaultTakesSkFromTheRegionAtTheDefaultAltitudeAndCeslFromTheAccidentalRegion()
        {
            var snow = new SnowLoad { CountryCode = CountryCode.Sk, Region = 1, RegionAcc = 3, Altitude = 630 };

            new SnowRegionProvider(snow.CountryCode).SetDefault(snow);

            Assert.Equal(866, snow.Sk);
            Assert.Equal(2.5, snow.Cesl);
            Assert.Equal(400, snow.Altitude);
        }

        [Theory]
        [InlineData(CountryCode.Cz, 3, 400, 1500)]
        [InlineData(CountryCode.CEN, 8, 400, 4000)]
        [InlineData(CountryCode.Cz, 9, 400, 0)]
        [InlineData(CountryCode.Sk, 5, 630, 2934)]
        [InlineData(CountryCode.De, 1, 150, 700)]
        [InlineData(CountryCode.De, 1, 400, 1400)]
        [InlineData(CountryCode.De, 5, 0, 2000)]
        [InlineData(CountryCode.De, 5, 1000, 3552)]
        [InlineData(CountryCode.Pl, 7, 400, 1000)]
        [InlineData(CountryCode.Br, 1, 400, 0)]
        public void SkFollowsTheCountrysTableOrAltitudeFormula(CountryCode country, int region, double altitude, double sk)
        {
            Assert.Equal(sk, new SnowRegionProvider(country).GetSk(region, altitude));
        }

        [Theory]
        [InlineData(CountryCode.Sk, 1, 2.1)]
        [InlineData(CountryCode.Sk, 4, 3.7)]
        [InlineData(CountryCode.Sk, 6, 2)]
        [InlineData(CountryCode.Cz, 4, 2)]
        public void CeslIsRegionalOnlyWhereTheCountryHasAccidentalRegions(CountryCode country, int region, double cesl)
        {
            Assert.Equal(cesl, new SnowRegionProvider(country).GetCesl(region));
        }

        [Fact]
        public void AltitudeWithoutApplicationSettingsIsTheCountryDefault()
        {
            Assert.Equal(150, new SnowRegionProvider(CountryCode.De).GetAltitude());
            Assert.Equal(400, new SnowRegionProvider(CountryCode.Pl).GetAltitude());
        }
    }
}
