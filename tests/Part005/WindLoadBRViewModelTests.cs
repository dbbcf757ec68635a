using System;
using Pelvilor.CalcController.Wind;
using Pelvilor.CalcController.Wind.BR;
using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part005
{
    public class WindLoadBRViewModelTests
    {
        // The BR view model's type does not load without WPF, so this runs the steps of its
        // OnCalculate on WindCalcBase as it chains them (its defaults: V0 = 35 m/s, terrain T3 =
        // category IV, class C, group 2), then the roof's net load through its calculator.
        [Fact]
        public void CalculateStepsGiveTheDynamicPressureAndTheDuopitchRoofLoadsItsZonesWithIt()
        {
            var parameter = WindCalcBase.MeteorologicalParameterBR(TypeTerrain.T3, BuildingClass.C);
            double s2 = WindCalcBase.FactorS20(parameter, 10, 30, false, 1.0, 35);
            double s3 = WindCalcBase.FactorS3(BuildingGroup.BG2, 0);
            double vk = 35 * 1.0 * s2 * s3;
            double q = 0.613 * Math.Pow(vk, 2) / 1000;

            Assert.Equal(0.135, WindCalcBase.SetTerainBR(TypeTerrain.T3, BuildingClass.C), 10);
            Assert.Equal(0.84 * 0.95, s2, 10);
            Assert.Equal(0.478, q, 3);

            var calc = new WindCalcDuopitchPositive();
            var model = new WindLoad { AngleAlpha = 15, CpiInternalPressure = 0.2, DynamicWindPressureq0Roof = q, DynamicWindPressureq90Roof = 2 * q };
            model = calc.PrepareToCalculate(model);
            calc.CalulateCpe10(ref model);
            calc.CalulateCpi10(ref model);
            calc.CalulateW10(ref model);
            Assert.Equal(-1.1, model.RegionResults[TypeRegion.F].Cp10, 10);
            Assert.Equal(q * -1.1 * 1000, model.RegionResults[TypeRegion.F].W10, 6);
            // the zones of the wind along the ridge take its pressure q90: G of Table 7.4b, -1.3 - 0.2
            Assert.Equal(2 * q * -1.5 * 1000, model.RegionResults[TypeRegion.GR].W10, 6);
        }
    }
}
