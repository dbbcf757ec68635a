using CI.ApplicationSettings;
using CI.ApplicationSettings.FireDesign;
using CI.ProjectData;
using ConModeler.ConnectionPlugIn.Service;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class SteelFireDesignTests
    {
        private sealed class FireSettings : ISteelFireDesignSettings
        {
            public SteelMaterialDegradationType MaterialDegradationSteelPlates { get; set; }

            public SteelMaterialDegradationType MaterialDegradationWelds { get; set; }

            public SteelMaterialDegradationType MaterialDegradationBolts { get; set; }
        }

        private sealed class AppSettings : IAppSettings
        {
            public ISteelFireDesignSettings Fire { get; set; }

            public object GetSettings(SettingsType type) => type == SettingsType.Fire ? this.Fire : null;
        }

        private const double Kelvin = 273.15;

        [Fact]
        public void FireDesign_ByEN_DegradesBoltsWeldsAndPlatesByTheirTables()
        {
            var service = new FireDesignService(new AppSettings { Fire = new FireSettings() });

            var fire = service.GetFireDesignService(true);

            Assert.Equal(0.22, fire.FireBolt.GetBoltkbTheta(600 + Kelvin), 6);
            Assert.Equal(0.627, fire.FireWeld.GetWeldkwTheta(500 + Kelvin), 6);
            Assert.Equal(0.78, fire.FirePlate.GetPlatekyTheta(500 + Kelvin), 6);
            Assert.Equal((0.775 + 0.55) / 2, fire.FireBolt.GetBoltkbTheta(450 + Kelvin), 6);
            Assert.Equal(1.0, fire.FirePlate.GetPlatekyTheta(20 + Kelvin), 6);
        }

        [Fact]
        public void FireDesign_ByAISC_DegradesPlatesByTableA421()
        {
            var settings = new FireSettings { MaterialDegradationSteelPlates = SteelMaterialDegradationType.MatDegAISC };
            var fire = new FireDesignService(new AppSettings { Fire = settings }).GetFireDesignService(true);

            Assert.Equal(0.66, fire.FirePlate.GetPlatekyTheta(538 + Kelvin), 6);
            Assert.Equal((0.66 + 0.35) / 2, fire.FirePlate.GetPlatekyTheta(593.5 + Kelvin), 6);
        }

        [Fact]
        public void FireDesign_WithoutFireOrForAnAmericanWeld_LeavesStrengthsWhole()
        {
            var settings = new FireSettings { MaterialDegradationWelds = SteelMaterialDegradationType.MatDegAISC };
            var service = new FireDesignService(new AppSettings { Fire = settings });

            Assert.Equal(1.0, service.GetFireDesignService(true).FireWeld.GetWeldkwTheta(700 + Kelvin));
            var cold = service.GetFireDesignService(false);
            Assert.Equal(1.0, cold.FireBolt.GetBoltkbTheta(700 + Kelvin));
            Assert.Equal(1.0, cold.FirePlate.GetPlatekyTheta(700 + Kelvin));
        }
    }
}
