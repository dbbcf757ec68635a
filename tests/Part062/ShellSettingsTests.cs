using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class ShellSettingsTests
    {
        [Fact]
        public void DefaultCombinationSettingsTakeTheCountryFormulasAndBuildTheRoofSet()
        {
            var settings = new ZalveVan.AppSettings.ApplicationSettings();
            settings.SetDefaultCombinationsFormula(CountryCode.Sk);
            Assert.Equal(CombinationsFormula.EC0, settings.CombinationsFormulaRoof);
            settings.SetDefaultCombinationsFormula(CountryCode.Cz);
            Assert.Equal(CombinationsFormula.e610ab, settings.CombinationsFormulaWall);
        }
    }
}
