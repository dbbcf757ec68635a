using System.Linq;
using Pelvilor.CalcController.Wind;
using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part005
{
    public class WindLoadViewModelTests
    {
        // The wind view model does not load without WPF (its FindVisualChildren and FindParent
        // constrain T to DependencyObject), so this runs the steps of its OnCalculate (terrain,
        // terrain factor, basic velocity, roughness factor, mean velocity, turbulence, peak
        // pressure) on WindCalcBase as it chains them for one reference height.
        private static double PeakPressure(WindLoad load, double height)
        {
            Terrain terrain = WindCalcBase.SetTerain(load.TTerrain);
            double kr = WindCalcBase.FieldCoefficient(terrain.Z0);
            double vb = WindCalcBase.BaseWindSpeed(load.DefaultBaseWindSpeed, load.WindDirectionCoefficient, load.SeasonCoefficient);
            double cr = WindCalcBase.TerrainRoughnessCoefficient(height, terrain, kr);
            double vm = WindCalcBase.AverageWindSpeed(vb, cr, load.OrographyCoefficient);
            return WindCalcBase.MaximumDynamicPressure(vm, WindCalcBase.TurbulenceIntensity(cr, terrain.Z0, kr));
        }

        private static WindLoad Run(WindCalcBase calc, WindLoad model)
        {
            model = calc.PrepareToCalculate(model);
            calc.CalulateCpe10(ref model);
            calc.CalulateCpi10(ref model);
            calc.CalulateW10(ref model);
            return model;
        }

        [Fact]
        public void CalculateGivesThePeakPressuresThatTheRoofAndWallLoadsMultiply()
        {
            // 24 x 12 x 8 m, terrain II, vb0 = 25 m/s: qp(8) = 0.864 kN/m2 (EN 1991-1-4, 4.3-4.5)
            var load = new WindLoad
            {
                TTerrain = TypeTerrain.T2, DefaultBaseWindSpeed = 25, RefHeightRidge = 8, RefHeightWall = 8, RefHeightShiel = 8,
                LengthB = 24, WideD = 12, LengthWallB = 24, WideWallD = 12, CpiInternalPressure = 0.2, CpiWallInternalSuction = -0.3
            };
            load.MaximumDynamicPressureRoof = PeakPressure(load, load.RefHeightRidge);
            load.MaximumDynamicPressureWall = load.MaximumDynamicPressureShield = PeakPressure(load, load.RefHeightWall);
            Assert.Equal(0.864, load.MaximumDynamicPressureRoof, 3);

            // flat roof F: qp (cpe,10 -1.8 - cpi 0.2); wall A: qp (-1.2 - 0.3)
            Assert.Equal(0.864 * -2.0, Run(new WindCalcFlatRoof(), load).RegionResults[TypeRegion.F].W10, 3);
            Assert.Equal(0.864 * -1.5, Run(new WindCalcWall(), load).RegionResults[TypeRegion.A_50_WallButLongitudial].W10, 3);

            // 60 x 30 x 12 m, terrain III, vb0 = 27.5 m/s: qp(12) = 0.865 kN/m2
            Assert.Equal(0.865, PeakPressure(new WindLoad { TTerrain = TypeTerrain.T3, DefaultBaseWindSpeed = 27.5 }, 12), 3);
        }

        [Fact]
        public void DuopitchRoofStripsAlongAndAcrossTheRidgeCarryTheZonesW10()
        {
            // 24 x 12 x 8 m, pitch 15 degrees, terrain II, vb0 = 25 m/s; the edge zone F picked across the ridge, none along it
            var load = new WindLoad
            {
                TTerrain = TypeTerrain.T2, DefaultBaseWindSpeed = 25, RefHeightRidge = 8, LengthB = 24, WideD = 12, AngleAlpha = 15,
                CpiInternalPressure = 0.2, CpiInternalSuction = -0.3, SelectedZoneLongitudinal = ZoneTypes.Z1, SelectedZoneCross = ZoneTypes.None
            };
            load.MaximumDynamicPressureRoof = PeakPressure(load, load.RefHeightRidge);
            var calc = new WindCalcSaddleRoof();
            var model = Run(calc, load);
            calc.CalulateEvlatra(ref model);
            double qp = model.MaximumDynamicPressureRoof;

            // across the ridge, e = min(24, 2 * 8): F e/10, H to the ridge, J e/10, I the rest of the 12
            Assert.Equal(new[] { TypeRegion.F, TypeRegion.H, TypeRegion.J, TypeRegion.I }, model.Evlatra.LongitudinalWind.Select(z => z.Region));
            Assert.Equal(new[] { 1.6, 4.4, 1.6, 4.4 }, model.Evlatra.LongitudinalWind.Select(z => System.Math.Round(z.Length, 9)));
            // F at 15 degrees (Table 7.4a): suction qp (-0.9 - 0.2), pressure qp (0.2 + 0.3)
            Assert.Equal(qp * -1.1, model.Evlatra.LongitudinalWind[0].Sucction, 10);
            Assert.Equal(model.RegionResults[TypeRegion.Fminus].W10, model.Evlatra.LongitudinalWind[0].Pressure);
            Assert.Equal(qp * 0.5, model.Evlatra.LongitudinalWind[0].Pressure, 10);
            Assert.Equal(qp * -1.2, model.Evlatra.LongitudinalWind[2].Sucction, 10);

            // along the ridge, e = min(12, 16), Table 7.4b: G e/10, H to e/2, I the rest of the 24
            Assert.Equal(new[] { 1.2, 4.8, 18.0 }, model.Evlatra.CrossWind.Select(z => System.Math.Round(z.Length, 9)));
            Assert.Equal(new[] { "G", "H", "I" }, model.Evlatra.CrossWind.Select(z => z.Name));
            Assert.Equal(qp * -1.5, model.Evlatra.CrossWind[0].Sucction, 10);
            Assert.Equal(qp * -0.7, model.Evlatra.CrossWind[2].Pressure, 10);
        }

        [Fact]
        public void BelowTheMinimumHeightThePeakPressureIsThatOfZmin()
        {
            // terrain III (zmin = 5 m): 3 m takes cr(zmin) and Iv(zmin), qp = 0.500 kN/m2 (EN 4.3.2)
            var load = new WindLoad { TTerrain = TypeTerrain.T3, DefaultBaseWindSpeed = 25 };
            Assert.Equal(0.500, PeakPressure(load, 3), 3);
            Assert.Equal(PeakPressure(load, 5), PeakPressure(load, 3), 10);

            // the screen's default input (no heights, terrain 0, zmin = 1 m) gives a finite qp
            Assert.Equal(0.708, PeakPressure(new WindLoad { DefaultBaseWindSpeed = 25 }, 0), 3);
        }
    }
}
