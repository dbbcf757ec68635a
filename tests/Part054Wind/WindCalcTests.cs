using System.Linq;
using Pelvilor.CalcController.Wind;
using Pelvilor.CalcController.Wind.BR;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part054Wind
{
    public class WindCalcTests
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
        public void FlatRoofWithParapetLoadsItsZonesWithTheParapetPressure()
        {
            var model = Run(new WindCalcFlatRoofAtic(), new WindLoad { HeightAtic = 0.5, RefHeightRidgeAndAtic = 10, CpiInternalSuction = 0.3, MaximumDynamicPressureAtic = 2.0, MaximumDynamicPressureRoof = 1.0 });
            Assert.Equal(0.0, model.RegionResults[TypeRegion.AB].Cpe10);
            Assert.Equal(0.6, model.RegionResults[TypeRegion.AB].W10, 10);
        }

        [Fact]
        public void SaddleRoofCoefficientsFollowThePitch()
        {
            var model = Run(new WindCalcSaddleRoof(), new WindLoad { AngleAlpha = 15, MaximumDynamicPressureRoof = 1.0 });
            Assert.Equal(-0.9, model.RegionResults[TypeRegion.F].Cpe10, 10);
            Assert.Equal(0.2, model.RegionResults[TypeRegion.Fminus].W10, 10);

            // between the rows of 5 and 15 degrees, and past the last row of 75 degrees
            Assert.Equal(-1.3, Run(new WindCalcSaddleRoof(), new WindLoad { AngleAlpha = 10 }).RegionResults[TypeRegion.F].Cpe10, 10);
            Assert.Equal(0.8, Run(new WindCalcSaddleRoof(), new WindLoad { AngleAlpha = 85 }).RegionResults[TypeRegion.H].Cpe10, 10);
        }

        [Fact]
        public void BrazilianMonopitchRoofLoadsItsRegionsWithTheDirectionPressureInPascal()
        {
            var calc = new WindCalcMonopitch();
            var model = new WindLoad { DynamicWindPressureq0Roof = 0.4, DynamicWindPressureq90Roof = 0.5 };
            foreach (TypeRegion region in System.Enum.GetValues(typeof(TypeRegion)))
                model.RegionResults[region] = new WLTRegionResult { Cp10 = -1.2 };
            calc.CalulateW10(ref model);
            Assert.Equal(-600, model.RegionResults[TypeRegion.Free1].W10, 10);
            Assert.Equal(-600, model.RegionResults[TypeRegion.Blocked22].W10, 10);
            // the q0 regions are not in the scaled lists
            Assert.Equal(-0.48, model.RegionResults[TypeRegion.Roof_BrCanadaG_Region3301].W10, 10);
        }

        [Fact]
        public void BrazilianMonopitchCrossWindSplitsTheRoofAtTheEavesHeightAndClampsTheMiddleAtZero()
        {
            var calc = new WindCalcMonopitch();
            // eaves height 6 - 0 * 10 = 6, edge strip min(0.15 * 10, 6) = 1.5, half length 20 / 2 = 10
            var model = new WindLoad { LengthB = 20, WideD = 10, RefHeightRidge = 6, SelectedZoneCross = ZoneTypes.ZoneD, SelectedZoneLongitudinal = ZoneTypes.Z1 };
            foreach (TypeRegion region in System.Enum.GetValues(typeof(TypeRegion)))
                model.RegionResults[region] = new WLTRegionResult { W10 = -300 };
            calc.CalulateEvlatra(ref model);
            Assert.Equal(new[] { 1.5, 4.5, 4, 10 }, model.Evlatra.CrossWind.Select(z => z.Length));
            Assert.Equal(new[] { TypeRegion.H20_, TypeRegion.F20_, TypeRegion.E19_, TypeRegion._29_ }, model.Evlatra.CrossWind.Select(z => z.Region));

            model.RefHeightRidge = 12;
            calc.CalulateEvlatra(ref model);
            Assert.Equal(0, model.Evlatra.CrossWind[2].Length);

            // Along zone E, the closing edge strip mirrors the first: both E26.
            model.RegionResults[TypeRegion.E26_Sucction].W10 = -700;
            model.SelectedZoneLongitudinal = ZoneTypes.ZoneE;
            calc.CalulateEvlatra(ref model);
            Assert.Equal(-700, model.Evlatra.LongitudinalWind.Last().Sucction);
        }

        [Fact]
        public void MonopitchRoofGivesItsZonesFGHFromTheMonopitchTable()
        {
            // 10 degrees, EN 1991-1-4 Table 7.3a: at 0 degrees F, G, H suction -1.3, -1.0, -0.45 and
            // pressure +0.1; at 180 degrees F, G, H -2.4, -1.3, -0.85; Table 7.3b at 90 Fup -2.25,
            // Flow -1.85, G -1.85, H -0.7, I -0.6 and no pressure
            var model = Run(new WindCalcRackRoof(), new WindLoad { AngleAlpha = 10, CpiInternalPressure = 0.2, CpiInternalSuction = -0.3, MaximumDynamicPressureRoof = 0.8 });
            var expected = new (TypeRegion Region, double Cpe10)[]
            {
                (TypeRegion.D, -1.3), (TypeRegion.A, 0.1), (TypeRegion.J_1, -1.0), (TypeRegion.J, 0.1), (TypeRegion.N_2, -0.45), (TypeRegion.N_1, 0.1),
                (TypeRegion.F, -2.4), (TypeRegion.K, -1.3), (TypeRegion.N_3, -0.85),
                (TypeRegion.H, -2.25), (TypeRegion.I, -1.85), (TypeRegion.J_2, -1.85), (TypeRegion.N_5, -0.7), (TypeRegion.O_1, -0.6), (TypeRegion.P_x, 0),
            };
            foreach (var (region, cpe10) in expected)
                Assert.Equal(cpe10, model.RegionResults[region].Cpe10, 10);
            // the eaves strip's suction: qp (cpe -1.3 - cpi 0.2); G's zero pressure row takes the internal suction
            Assert.Equal(0.8 * -1.5, model.RegionResults[TypeRegion.D].W10, 10);
            Assert.Equal(0.24, model.RegionResults[TypeRegion.G].W10, 10);
            // past the last pitch of a pressure row, EN's single value of 75 degrees
            Assert.Equal(0.8, Run(new WindCalcRackRoof(), new WindLoad { AngleAlpha = 80 }).RegionResults[TypeRegion.N_1].Cpe10, 10);

            // a positive 0 degree value of a countertop span turns into -0.4, the 180 degree ones take 0.6 of the table
            var other = new WindLoad { AngleAlpha = 10, SpanType = RadioButtonsMultiSpanRoof.Countertop };
            new WindCalcRackRoofOtherSpan().CalulateCpe10(ref other);
            Assert.Equal(-0.4, other.RegionResults[TypeRegion.Z1PZR].Cpe10, 10);
            Assert.Equal(0.6 * -0.45, other.RegionResults[TypeRegion.Z2ZR].Cpe10, 10);
            Assert.Equal(0.6 * -2.4, other.RegionResults[TypeRegion.Z3R].Cpe10, 10);
            Assert.Equal(-0.7, other.RegionResults[TypeRegion.Z3].Cpe10, 10);
        }

        [Fact]
        public void ArchedRoofLoadsEveryZoneWithTheRoofPressure()
        {
            var calc = new WindCalcArchedRoof();
            var model = new WindLoad { AngleAlpha1 = 20, AngleAlpha2 = 10, RefHeightRidge = 8, HeightArc = 2, WideD = 12, CpiInternalPressure = 0.2, CpiInternalSuction = -0.3, MaximumDynamicPressureRoof = 0.5 };
            calc.CalulateCpe10(ref model);
            calc.CalulateCpi10(ref model);
            calc.CalulateW10(ref model);
            Assert.Equal(-0.55, model.RegionResults[TypeRegion.I].Cpe10, 10);
            Assert.Equal(0.5 * (-0.55 - 0.2), model.RegionResults[TypeRegion.I].W10, 10);
            // h/d = 6 / 12 = 0.5 takes the upper curve of zone A; f/d = 2 / 12 sets the crown and leeward zones
            Assert.Equal(-1.2, model.RegionResults[TypeRegion.H1].Cpe10, 10);
            Assert.Equal(-0.7 - 1 / 6.0, model.RegionResults[TypeRegion.E1].Cpe10, 10);
            Assert.Equal(-0.4, model.RegionResults[TypeRegion.D1].Cpe10, 10);
        }

        [Fact]
        public void BrazilianMonopitchCanopyCoefficientsFollowTheTangentOfThePitch()
        {
            var calc = new WindCalcMonopitchCanopy();
            // tan 14.04 degrees = 0.25, between the rows of 0.2 and 0.3
            var model = new WindLoad { AngleAlpha = System.Math.Atan(0.25) * 180 / System.Math.PI, DynamicWindPressureq0Roof = 0.4, DynamicWindPressureq90Roof = 0.5 };
            calc.CalulateCpe10(ref model);
            calc.CalulateCpi10(ref model);
            calc.CalulateW10(ref model);
            Assert.Equal(1.0, model.RegionResults[TypeRegion.WLTmoduleF].Cp10, 10);
            Assert.Equal(400, model.RegionResults[TypeRegion.WLTmoduleF].W10, 8);
            Assert.Equal(-500, model.RegionResults[TypeRegion.WLTmoduleK].W10, 8);
            // Across, as along, the positive coefficient is the pressure and the negative the suction.
            model.SelectedZoneCross = ZoneTypes.Small;
            calc.CalulateEvlatra(ref model);
            Assert.Equal(1000, model.Evlatra.CrossWind[0].Pressure, 8);
            Assert.Equal(-500, model.Evlatra.CrossWind[0].Sucction, 8);

            model.AngleAlpha = 5;
            calc.CalulateCpe10(ref model);
            Assert.Equal(2.0, model.RegionResults[TypeRegion.WLTmoduleF].Cpe10);

            // the low edge must stand at least half the depth high: 6 - tan 10 * 10 = 4.24 < 5
            Assert.True(calc.PrepareToCalculate(new WindLoad { RefHeightRidge = 6, WideD = 10, AngleAlpha = 10 }).IsError);
            Assert.False(calc.PrepareToCalculate(new WindLoad { RefHeightRidge = 8, WideD = 10, AngleAlpha = 10 }).IsError);
        }

        [Fact]
        public void ParapetPressuresFollowTheRatioOfLengthToHeightOnlyWithoutAParapetCheck()
        {
            var calc = new WindCalcAtic { Model = new WindLoad { LengthB = 30, WideD = 12, RefHeightWall = 6, HeightAtic = 1.5, MaximumDynamicPressureAticWall = 0.5 } };
            calc.Calulate(RadioButtonsAtic.WithOut);
            // b/h = 30 / 7.5 = 4, between the table columns 3 and 5
            Assert.Equal(1.3, calc.Model.AticPressureA, 10);
            Assert.Equal(0.8, calc.Model.AticPressureB, 10);
            Assert.Equal(0.6, calc.Model.AticPressureD, 10);

            calc.Calulate(RadioButtonsAtic.With);
            Assert.Equal(1.05, calc.Model.AticPressureA, 10);
            Assert.Equal(0.7, calc.Model.AticPressureC, 10);
        }

        [Fact]
        public void WallZonesTakeTheVerticalWallTableByHeightRatioAndSplitTheWallByE()
        {
            var model = Run(new WindCalcWall(), new WindLoad
            {
                LengthWallB = 30000, WideWallD = 12000, RefHeightWall = 8000, RefHeightShiel = 8000,
                CpiWallInternalPressure = 0.2, CpiWallInternalSuction = -0.3,
                MaximumDynamicPressureWall = 0.8, MaximumDynamicPressureShield = 1.0
            });
            Assert.Equal(-1.2, model.RegionResults[TypeRegion.A_50_WallButLongitudial].Cpe10, 10);
            Assert.Equal(-1.5, model.RegionResults[TypeRegion.A_50_WallButLongitudial].W10, 10);
            // D and E between the rows 0.25 and 1 of the height ratios 8000/30000 and 8000/12000
            Assert.Equal(0.7 + 0.1 * (8.0 / 30 - 0.25) / 0.75, model.RegionResults[TypeRegion.D_53_WallButCross].Cpe10, 10);
            Assert.Equal(0.2 + 0.7 + 0.1 * (2.0 / 3 - 0.25) / 0.75, model.RegionResults[TypeRegion.DD_58_WallButCross].Cp10, 10);
            Assert.Equal(-0.3 - 0.2 * (2.0 / 3 - 0.25) / 0.75, model.RegionResults[TypeRegion.EE_59_WallButCross].Cpe10, 10);

            new WindCalcWall().CalulateEvlatra(ref model);
            // e = min(12000, 2 * 8000): A e/5, B 4e/5, C the rest of the 30000
            Assert.Equal(new[] { 2400.0, 9600.0, 18000.0 }, model.Evlatra.LongitudinalWallWind.Select(z => z.Length));
            Assert.Equal(-1.5, model.Evlatra.LongitudinalWallWind[0].Sucction, 10);
            Assert.Equal(30000, model.Evlatra.CrossWallWind.Single().Length);
        }

        [Fact]
        public void SaddleShedRegionsTakeTheCanopyTablesScaledByTheSpanTypeAndSplitTheRoofIntoEndStrips()
        {
            var calc = new WindCalcSaddleShed();
            var model = Run(calc, new WindLoad
            {
                AngleAlpha = 10, HeightH1 = 0, HeightH2 = 1, SpanType = RadioButtonsMultiSpanRoof.OneSpan,
                MaximumDynamicPressureRoof = 0.5, LengthB = 30, WideD = 12, RefHeightRidge = 5, SelectedZoneLongitudinal = ZoneTypes.F1
            });
            // end strip E reads zone C of the pressure table, its suction twin K zone C of the suction table
            Assert.Equal(1.4, model.RegionResults[TypeRegion.E].Cpnet, 10);
            Assert.Equal(-0.7, model.RegionResults[TypeRegion.K].W10, 10);
            Assert.Equal(0.9, model.RegionResults[TypeRegion.F].W10, 10);

            calc.CalulateEvlatra(ref model);
            Assert.Equal(new[] { 3.0, 24.0, 3.0 }, model.Evlatra.LongitudinalWind.Select(z => z.Length));
            Assert.Equal(0.7, model.Evlatra.LongitudinalWind[0].Pressure, 10);

            // a shed scales pressure by 0.8, a two-span roof suction by 0.7
            Assert.Equal(1.12, Run(calc, new WindLoad { AngleAlpha = 10, HeightH2 = 1, SpanType = RadioButtonsMultiSpanRoof.Shed }).RegionResults[TypeRegion.E].Cpnet, 10);
            Assert.Equal(-0.98, Run(calc, new WindLoad { AngleAlpha = 10, HeightH2 = 1, SpanType = RadioButtonsMultiSpanRoof.TwoSpan }).RegionResults[TypeRegion.K].Cpnet, 10);
        }

        [Fact]
        public void CountertopRegionsTakeTheMonopitchCanopyTableByZoneAndSpanType()
        {
            var calc = new WindCalcCountertop();
            var model = Run(calc, new WindLoad { AngleAlpha = 10, HeightH2 = 1, MaximumDynamicPressureRoof = 0.5, LengthB = 20, SelectedZoneLongitudinal = ZoneTypes.Center });
            // region 31 is zone A, 41 zone B, 40 zone C and 42 the overall cf
            Assert.Equal(1.2, model.RegionResults[TypeRegion.region31].Cpnet, 10);
            Assert.Equal(2.4, model.RegionResults[TypeRegion.region41].Cpnet, 10);
            Assert.Equal(1.6, model.RegionResults[TypeRegion.region40].Cpnet, 10);
            Assert.Equal(0.25, model.RegionResults[TypeRegion.region42].W10, 10);

            calc.CalulateEvlatra(ref model);
            Assert.Equal(new[] { 2.0, 16.0, 2.0 }, model.Evlatra.LongitudinalWind.Select(z => z.Length));
            Assert.Equal(0.6, model.Evlatra.LongitudinalWind[1].Pressure, 10);

            Assert.Equal(0.84, Run(calc, new WindLoad { AngleAlpha = 10, HeightH2 = 1, SpanType = RadioButtonsMultiSpanRoof.BjoltBeamed }).RegionResults[TypeRegion.region31].Cpnet, 10);
        }
    }
}
