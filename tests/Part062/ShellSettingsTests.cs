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

            var loadCaseSettings = new LoadCaseSettings { Altitude = 400 };
            var roof = CombinationGenerator.CreateDefault(CountryCode.Cz, loadCaseSettings, CombinationStructure.Roof, settings.CombinationsFormulaRoof, false);

            Assert.Equal(CombinationStructure.Roof, roof.CombinationStructure);
            Assert.NotEmpty(roof.CombinationsULS.Combinations);
        }
    }
}
