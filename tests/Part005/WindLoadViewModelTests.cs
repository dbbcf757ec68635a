using System;
using Pelvilor.CalcController.Wind;
using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part005
{
    public class WindLoadViewModelTests
    {
        // The wind view model does not load without WPF (its FindVisualChildren and FindParent
        // constrain T to DependencyObject), so this runs the steps of its OnCalculate (roughness
        // length, terrain factor, basic velocity, roughness factor, mean velocity, turbulence, peak
        // pressure) on WindCalcBase as it chains them.
        [Fact]
        public void CalculateStepsGiveThePeakVelocityPressureOfTheTerrainCategory()
        {
            double z0 = WindCalcBase.SetTerain(TypeTerrain.T2);
            double kr = WindCalcBase.FieldCoefficient(z0);
            double vb = WindCalcBase.BaseWindSpeed(25, 1, 1);
            double cr = WindCalcBase.TerrainRoughnessCoefficient(10, z0, kr);
            double vm = WindCalcBase.AverageWindSpeed(vb, cr, 1);
            double iv = WindCalcBase.TurbulenceIntensity(cr, z0, kr);

            Assert.Equal(0.19, kr, 10);
            Assert.Equal(0.19 * Math.Log(200), cr, 10);
            // qp(10) = ce(10) qb = 2.35 * 0.39 kN/m2 (EN 1991-1-4, figure 4.2).
            Assert.Equal(0.919, WindCalcBase.MaximumDynamicPressure(vm, iv), 3);

            // Category IV (z0 = 1 m) has the largest terrain factor.
            Assert.Equal(0.234, WindCalcBase.FieldCoefficient(WindCalcBase.SetTerain(TypeTerrain.T4)), 3);
        }
    }
}
