using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054Purlins
{
    [Collection("ProfileCatalogues")]
    public class VariableSpanFemResultsServiceTests : IDisposable
    {
        private const string Profile = "Z200/2.0";
        private readonly string dir = Directory.CreateTempSubdirectory("variablespanfem").FullName;

        public VariableSpanFemResultsServiceTests()
        {
            var values = new double[69];
            values[(int)ProfileChar.Iy] = 4e-6;
            values[(int)ProfileChar.Iz] = 1e-7;
            values[(int)ProfileChar.A] = 8e-4;
            ProfilesZ.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private VariableSpanFemResultsService Service(params CombinationCritical[] combinations)
        {
            var data = new VariableSpanData
            {
                CountryCode = CountryCode.Cz,
                NumberOfBays = 2,
                Bays = new List<VariableSpan> { new VariableSpanFirst { Length = 6, Profile = Profile }, new VariableSpanLast { Length = 6, Profile = Profile, Index = 1 } },
                OverlapsType = OverlapsType.Standard,
                SimpleAnalysisModel = true,
                LoadWidth = 1.5,
                DeadLoad = 300,
                SnowLoad = 1000,
                WindPressure = 400,
                WindUplift = 600,
            };
            IDictionary<int, TypeOfLoadCase> map = new Dictionary<int, TypeOfLoadCase>();
            var param = new VariableSpanStructuralModelBuilder().Build(data, dir, out _, ref map);
            new FemService().Calculate(param);
            var service = new VariableSpanFemResultsService();
            service.InitializeResults(param, data, combinations, map);
            return service;
        }

        private static CombinationCritical Snow(int index, double coeff) => new CombinationCritical
        {
            Index = index,
            CombinationType = CombinationType.ULS,
            LoadSituation = LoadSituationType.UDP,
            LoadCase = new List<LoadCaseCalc> { new LoadCaseCalc { TypeOfLoadCase = TypeOfLoadCase.SN1, Coeff = coeff } },
        };

        [Fact]
        public void TwoEqualBaysGiveTheContinuousBeamsSupportForces()
        {
            var service = Service(Snow(1, 1));
            var combination = service.GetDangerousCombinations().Single();
            var results = (VariableSpanFemResultsService.ResultsContainer)service.GetResults(combination);

            // q = 1000 * 1.5 N/m over two bays of 6 m: q L^2 / 8 over the middle support, 5 q L / 8 shear beside it.
            VariableSpanFemResultsService.SupportResult middle = results.Supports[1];
            Assert.Equal(3, results.Supports.Count);
            Assert.Equal(new[] { -5625f, -6750f }, new[] { middle.LeftForces[2], middle.LeftForces[4] }, new Tolerance());
            Assert.Equal(new[] { 5625f, -6750f }, new[] { middle.RightForces[2], middle.RightForces[4] }, new Tolerance());
            Assert.Equal(3375, results.Supports[0].RightForces[2], 1);
            // The middle support carries both shears: 10 q L / 8.
            Assert.Equal(11250, middle.Reactions.Max(Math.Abs), 1);
        }

        [Fact]
        public void OnlyTheCombinationWithTheLargestMomentIsKept()
        {
            var service = Service(Snow(1, 1), Snow(2, 1.5), Snow(3, 0.5));

            DangerousCombination kept = (DangerousCombination)service.GetDangerousCombinations().Single().Uls;
            Assert.Equal(2, kept.IndexOfCombinationCritical);
        }

        /// <summary>
        /// The negative-deflection info of a bay holds the moments at both of its supports: the
        /// first bay's far support is the middle one, with q L^2 / 8 over it.
        /// </summary>
        [Fact]
        public void TheFirstBaysSecondSupportMomentIsTheMiddleSupportsMoment()
        {
            var service = Service(Snow(1, 1));
            var results = (VariableSpanFemResultsService.ResultsContainer)service.GetResults(service.GetDangerousCombinations().Single());

            Assert.Equal(-6750, results.Bays[0].NegativeDeflection.MedSupp2.Value, 1);
        }

        /// <summary>
        /// Under an upward load the second bay's largest moment between its laps is at the lap's
        /// edge, a standard lap's length from the middle support: M(x) = q L^2 / 8 (1 - x / L) - q x (L - x) / 2.
        /// </summary>
        [Fact]
        public void TheSecondBaysLargestMomentBetweenTheLapsIsReadAtTheLapsEdge()
        {
            var service = Service(Snow(1, -1));
            var results = (VariableSpanFemResultsService.ResultsContainer)service.GetResults(service.GetDangerousCombinations().Single());

            double x = VariableSpanDataTools.GetStandardOverlaps(new List<VariableSpan> { new VariableSpanFirst { Length = 6, Profile = Profile }, new VariableSpanLast { Length = 6, Profile = Profile, Index = 1 } })[1].OverlapBeg;
            Assert.InRange(x, 0.1, 3);
            Assert.Equal(6750 * (1 - x / 6) - 750 * x * (6 - x), results.Bays[1].NegativeDeflection.Med, 1);
        }

        private sealed class Tolerance : IEqualityComparer<float>
        {
            public bool Equals(float x, float y) => Math.Abs(x - y) < 0.5;

            public int GetHashCode(float obj) => 0;
        }
    }
}
