using System.Linq;
using Pelvilor.CalcController.Wind;
using Pelvilor.CalcController.Wind.BR;
using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part054Wind
{
    public class WindCalcBRTests
    {
        private static WindLoad Run(WindCalcBase calc, WindLoad model)
        {
            model = calc.PrepareToCalculate(model);
            calc.CalulateCpe10(ref model);
            calc.CalulateCpi10(ref model);
            calc.CalulateW10(ref model);
            return model;
        }

        [Fact]
        public void SpeedFactorsFollowHeightClassAndDesignLife()
        {
            // S2 grows with (z / 10)^p; Fr is the category II gust factor of the class in every category.
            var open = WindCalcBase.MeteorologicalParameterBR(TypeTerrain.T0, BuildingClass.A);
            Assert.Equal(1.10 * 1.00 * System.Math.Pow(4, 0.06), WindCalcBase.FactorS20(open, 40, 10, false, 1, 30), 10);
            Assert.Equal(0.98, WindCalcBase.MeteorologicalParameterBR(TypeTerrain.T4, BuildingClass.B).Fr);

            Assert.Equal(0.83, WindCalcBase.FactorS3(BuildingGroup.BG5, 0));
            // group 6: S3 from the design life, 1.00 for 50 years
            Assert.Equal(1.00, WindCalcBase.FactorS3(BuildingGroup.BG6, 50), 2);
            Assert.True(WindCalcBase.FactorS3(BuildingGroup.BG6, 100) > 1.1);
        }

        [Fact]
        public void SimplifiedRoofsTakeTheLargerDirectionPressureForEveryZone()
        {
            var input = new WindLoad { AngleAlpha = -15, DynamicWindPressureq0Roof = 0.4, DynamicWindPressureq90Roof = 0.5 };
            var full = Run(new WindCalcDuopitchNegative(), input).RegionResults[TypeRegion.H];
            Assert.Equal(0.4 * full.Cp10 * 1000, full.W10, 6);

            var simple = Run(new WindCalcDuopitchNegativeSimple(), new WindLoad { AngleAlpha = -15, DynamicWindPressureq0Roof = 0.4, DynamicWindPressureq90Roof = 0.5 }).RegionResults[TypeRegion.H];
            Assert.Equal(0.5 * simple.Cp10 * 1000, simple.W10, 6);

            // the monopitch leaves wall zones that the model holds to the wall calculator
            var mono = new WindLoad { AngleAlpha = 10, DynamicWindPressureq0Roof = 0.6, DynamicWindPressureq90Roof = 0.3 };
            mono.RegionResults[TypeRegion.A_50_WallButLongitudial] = new WLTRegionResult { Cp10 = -1, W10 = -7 };
            mono = Run(new WindCalcMonopitchSimple(), mono);
            Assert.Equal(-7, mono.RegionResults[TypeRegion.A_50_WallButLongitudial].W10);
            Assert.All(mono.RegionResults.Where(r => r.Key != TypeRegion.A_50_WallButLongitudial), r => Assert.Equal(0.6 * r.Value.Cp10 * 1000, r.Value.W10, 6));
        }

        [Fact]
        public void WallZonesTakeThePressureOfTheirPlanSideAndSwapPartsInTheCrossDistribution()
        {
            var calc = new WindCalcWallBR();
            var model = Run(calc, new WindLoad
            {
                LengthWallB = 30, WideWallD = 12, RefHeightWall = 8, RefHeightShiel = 8,
                CpiWallInternalPressure = 0.2, CpiWallInternalSuction = -0.3,
                DynamicWindPressureq0Wall = 0.3, DynamicWindPressureq90Wall = 0.5,
                Evlatra = new EvlatraResult()
            });
            var a = model.RegionResults[TypeRegion.A_50_WallButLongitudial];
            var aa = model.RegionResults[TypeRegion.AA_55_WallButLongitudial];
            Assert.Equal(0.5 * a.Cp10 * 1000, a.W10, 6);
            Assert.Equal(0.3 * aa.Cp10 * 1000, aa.W10, 6);

            calc.CalulateEvlatraCross(ref model);
            // along the 12 m side, edge length min(30, 2 * 8) = 16 > 12: two parts, 3.2 and 8.8
            Assert.Equal(new[] { 3.2, 8.8 }, model.Evlatra.LongitudinalWallWind.Select(z => System.Math.Round(z.Length, 10)));
            Assert.Equal(aa.W10, model.Evlatra.LongitudinalWallWind[0].Sucction);
            Assert.Equal(model.RegionResults[TypeRegion.EE_59_WallButCross].W10, model.Evlatra.CrossWallWind.Single().Sucction);
        }

        [Fact]
        public void DuopitchCanopyLoadsItsNetCoefficientsWithTheAcrossRidgePressureInPascal()
        {
            var model = Run(new WindCalcDuopitchCanopy(), new WindLoad { AngleAlpha = 10, HeightH2 = 1, SpanType = RadioButtonsMultiSpanRoof.OneSpan, DynamicWindPressureq0Roof = 0.5, DynamicWindPressureq90Roof = 0.9 });
            // end strip E: Cp,net 1.4 with q0 = 0.5 kN/m2
            Assert.Equal(700, model.RegionResults[TypeRegion.E].W10, 6);
        }
    }
}
