using System;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Snow;
using Xunit;
using static Pelvilor.ClimaLoads.ViewModels.Snow.SnowViewModel;

namespace ZalveVan.Tests.Part005
{
    public class SnowCalculationTests
    {
        // The snow view model creates the service itself; the class is internal to the program.
        private static readonly ISnowCalculationService Service = (ISnowCalculationService)Activator.CreateInstance(
            typeof(SnowRegionProvider).Assembly.GetType("Holders.SnowCalculationService"), true);

        private static SnowLoad ConnectedBuilding(double height = 2, double b1 = 10, double b2 = 6)
        {
            return new SnowLoad
            {
                CountryCode = CountryCode.Cz, Region = 2, Sk = 1000, Cesl = 2.2,
                DiftsSituation = DiftsSituation.ConnectedBulding, SelectedRoofType = RoofTypes.FlatRoof,
                HeightOfStructure = height, Width_b1 = b1, Width_b2 = b2,
            };
        }

        [Fact]
        public void DriftAgainstAHigherBuildingUsesTheRegionsSk()
        {
            SnowLoad snow = ConnectedBuilding();
            snow.Sk = new SnowRegionProvider(snow.CountryCode).GetSk(snow.Region, snow.Altitude);

            SnowLoadResults result = Service.CalculateParallelSituation(SnowCombinationType.Permanent, snow, "");

            Assert.Equal(5, result.Drifts_Lc);
            Assert.Equal(4, result.Drifts_μ2);
            Assert.Equal(800, result.Drifts_s1, 6);
            Assert.Equal(4000, result.Drifts_s2, 6);
            Assert.True(snow.ExDriftsData);
        }

        [Fact]
        public void UniformLoadIsTheProductOfSkAndTheCoefficients()
        {
            Assert.Equal(960, Service.CalculateUniformLoad(1000, 1.2, 1, 0.8).Drifts_s1, 6);
        }

        [Theory]
        [InlineData(RoofTypes.Monopich, 20, 2.8)]
        [InlineData(RoofTypes.Monopich, 10, 2.0)]
        [InlineData(RoofTypes.Duopich, 20, 2.4)]
        public void UpperRoofSteeperThan15DegreesAddsTheSnowSlidingOff(RoofTypes roof, double degrees, double mu2)
        {
            SnowLoad snow = ConnectedBuilding(5, 10, 10);
            snow.SelectedRoofType = roof;
            snow.RoofAngle = degrees * Math.PI / 180.0;
            snow.WidthOfStructure_b1_s = 5;

            Assert.Equal(mu2, Service.CalculateParallelSituation(SnowCombinationType.Permanent, snow, "").Drifts_μ2, 9);
        }

        [Theory]
        [InlineData(CountryCode.At, 1, 2)]
        [InlineData(CountryCode.At, 5, 3)]
        [InlineData(CountryCode.Cz, 1, 4)]
        public void AustrianRegionsCapTheDriftFactor(CountryCode country, int region, double mu2)
        {
            SnowLoad snow = ConnectedBuilding();
            snow.CountryCode = country;
            snow.Region = region;

            Assert.Equal(mu2, Service.CalculateParallelSituation(SnowCombinationType.Permanent, snow, "").Drifts_μ2);
        }

        [Fact]
        public void FirstAccidentalCombinationScalesByCeslAndARoofTypeChangeKeepsTheDriftLength()
        {
            SnowLoad snow = ConnectedBuilding(2, 10, 8);
            snow.SnowLoadResults = new SnowLoadResults { Drifts_Lc = 7 };

            SnowLoadResults result = Service.CalculateParallelSituation(SnowCombinationType.Accidental_1, snow, nameof(SnowLoad.SelectedRoofType));

            Assert.Equal(8800, result.Drifts_s2, 6);
            Assert.Equal(7, result.Drifts_Lc);
        }

        [Theory]
        [InlineData(1, 10, false, 5, 2)]
        [InlineData(5, 40, false, 6, 8)]
        [InlineData(5, 40, true, 6, 5)]
        public void SecondAccidentalDriftIsCappedBy8Or5UnderACanopy(double height, double b1, bool canopy, double lc, double mu2)
        {
            SnowLoad snow = ConnectedBuilding(height, b1, 6);
            snow.IsCanopyAcc2 = canopy;

            SnowLoadResults result = Service.CalculateParallelSituation(SnowCombinationType.Accidental_2, snow, "");

            Assert.Equal(lc, result.Drifts_Lc);
            Assert.Equal(mu2, result.Drifts_μ2, 9);
            Assert.Equal(0, result.Drifts_s1);
            Assert.Equal(mu2 * 1000, result.Drifts_s2, 6);
        }

        [Theory]
        [InlineData(0.5, 5, 1.0)]
        [InlineData(3, 6, 2.0)]
        public void AtticDriftFollowsTheAtticHeight(double heightOfAttic, double lc, double mu2)
        {
            var snow = new SnowLoad { Sk = 1000, DiftsSituation = DiftsSituation.Attic, HeightOfAttic = heightOfAttic };

            SnowLoadResults result = Service.CalculateParallelSituation(SnowCombinationType.Permanent, snow, "");

            Assert.Equal(lc, result.Drifts_Lc);
            Assert.Equal(mu2, result.Drifts_μ2, 9);
            Assert.Equal(0.8, result.Drifts_μ1);
        }

        [Theory]
        [InlineData(AtticTypes.Obstruction, AtticShapeTypes.FlatRoof, 15, 8)]
        [InlineData(AtticTypes.Attic, AtticShapeTypes.FlatRoof, 15, 40.0 / 15)]
        [InlineData(AtticTypes.Attic, AtticShapeTypes.Duopich, 10, 4)]
        public void SecondAccidentalAtticDriftDependsOnTheBarrierAndRoofShape(AtticTypes type, AtticShapeTypes shape, double lc, double mu2)
        {
            var snow = new SnowLoad
            {
                Sk = 1000, DiftsSituation = DiftsSituation.Attic, AtticType = type, AtticShapeType = shape,
                HeightOfAttic = 4, Width_b1 = 20, PositionOfBarrier = 5, PositionOfRidge_1 = 10,
            };

            SnowLoadResults result = Service.CalculateParallelSituation(SnowCombinationType.Accidental_2, snow, "");

            Assert.Equal(lc, result.Drifts_Lc);
            Assert.Equal(mu2, result.Drifts_μ2, 9);
        }

        [Theory]
        [InlineData(15, 45, 0.4, 1.2)]
        [InlineData(40, 20, 0.8, 1.6)]
        [InlineData(15, 70, 0.0, 1.2)]
        public void MultispanValleyFactorsFollowTheSlopes(double valleyDegrees, double outerDegrees, double mu1, double mu2)
        {
            double h = 10 * Math.Tan(valleyDegrees * Math.PI / 180.0);
            var snow = new SnowLoad
            {
                Sk = 1000, DiftsSituation = DiftsSituation.MultispanRoofs,
                PositionOfRidge_1 = 10, PositionOfRidge_2 = 10, HeightComb_h1 = h, HeightComb_h2 = h,
                Width_b1 = 10 + h / Math.Tan(outerDegrees * Math.PI / 180.0),
            };

            SnowLoadResults result = Service.CalculateParallelSituation(SnowCombinationType.Permanent, snow, "");

            Assert.Equal(mu1, result.Drifts_μ1, 9);
            Assert.Equal(mu2, result.Drifts_μ2, 9);
            Assert.Equal(10, result.Drifts_Lc);
        }

        [Fact]
        public void TheSecondRoofsOuterSlopeComesFromItsOwnRidgeHeight()
        {
            // Second roof: h2 = 10 over b2 - ridge = 10 is an outer slope of 45 degrees, so mu1 = 0.4.
            var snow = new SnowLoad
            {
                Sk = 1000, DiftsSituation = DiftsSituation.MultispanRoofs, SelectedMultispanRoofs = 1, HeightComb_h1 = 1, HeightComb_h2 = 10,
                PositionOfRidge_1 = 10, PositionOfRidge_2 = 10, Width_b1 = 20, Width_b2 = 20,
            };

            Assert.Equal(0.4, Service.CalculateParallelSituation(SnowCombinationType.Permanent, snow, "").Drifts_μ1, 9);
        }

        [Fact]
        public void SecondAccidentalMultispanDriftTakesTheLargerSpanRatio()
        {
            var snow = new SnowLoad
            {
                Sk = 1000, DiftsSituation = DiftsSituation.MultispanRoofs, HeightComb_h1 = 2, HeightComb_h2 = 4,
                PositionOfRidge_1 = 3, PositionOfRidge_2 = 1, Width_b1 = 4, Width_b2 = 4,
            };

            Assert.Equal(3.5, Service.CalculateParallelSituation(SnowCombinationType.Accidental_2, snow, "").Drifts_μ2, 9);
        }

        [Fact]
        public void PerpendicularDriftIsSampledAtEachPurlinUpToTheDriftLength()
        {
            SnowLoad snow = ConnectedBuilding();
            snow.FirstPurlinDistance = 1;

            SnowLoadResults result = Service.CalculatePerpendicularSituation(SnowCombinationType.Permanent, snow, 2, "");

            Assert.Equal(new[] { 3360.0, 2080.0, 800.0 }, result.PurlinsSnowResult.ConvertAll(p => Math.Round(p.si_1, 6)));
            Assert.Equal(new[] { 6720.0, 4160.0, 1600.0 }, result.PurlinsSnowResult.ConvertAll(p => Math.Round(p.si_2, 6)));
            Assert.Equal(new[] { 1, 2, 3 }, result.PurlinsSnowResult.ConvertAll(p => p.Index));
        }
    }
}
