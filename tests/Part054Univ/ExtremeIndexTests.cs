using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Universal;
using Pelvilor.Common.Results;
using Xunit;

namespace ZalveVan.Tests.Part054Univ
{
    /// <summary>
    /// The universal beam keeps, per load combination, only the positions of its extreme sections
    /// and rebuilds them from the combination results with the self-weight part added.
    /// </summary>
    public class ExtremeIndexTests
    {
        private static SectionForces3D Section(double id, int index, double my, double vz = 0, double nx = 0)
            => new SectionForces3D(id, false, false, my, 0, 0, vz, 0, 0, nx) { SectionIndex = index };

        private static LoadCaseCombiResults Combination()
        {
            var results = new LoadCaseCombiResults();
            for (int i = 0; i < 4; i++)
            {
                results.Results.Add(Section(i * 0.5, i, my: 10 * (i + 1), vz: i, nx: -i));
            }
            return results;
        }

        [Fact]
        public void ExtremesAreRebuiltFromTheCombinationWithTheSelfWeightPartAdded()
        {
            var combination = Combination();
            var recorded = new CombinationResultsExtremeSectionForces
            {
                MinM = combination.Results[0],
                MaxM = combination.Results[3],
                Results = new List<SectionForces3D> { combination.Results[2] },
            };
            var index = new CombinationResultsExtremeIndex(recorded);

            var rebuilt = new CombinationResultsExtremeSectionForces();
            index.AddSectionForces(x => Section(x, 0, my: 1, vz: 2), x => 7, rebuilt, null, combination);

            // My and Vz of the self-weight part are negated before they are added, Wz comes from fuz.
            Assert.Equal(40 - 1, rebuilt.MaxM.My);
            Assert.Equal(3 - 2, rebuilt.MaxM.Vz);
            Assert.Equal(7, rebuilt.MaxM.Wz);
            Assert.Equal(9, rebuilt.MinM.My);
            Assert.Null(rebuilt.MinN);
            Assert.Null(rebuilt.MaxW);
            Assert.Equal(29, Assert.Single(rebuilt.Results).My);
            Assert.Equal(30, combination.Results[2].My);

            // A later combination extends the same objects in place.
            var maxM = rebuilt.MaxM;
            index.AddSectionForces(x => Section(x, 0, my: -1), x => 0, rebuilt, rebuilt, combination);
            Assert.Same(maxM, rebuilt.MaxM);
            Assert.Equal(40, rebuilt.MaxM.My);
            Assert.Single(rebuilt.Results);
        }

        [Fact]
        public void InitPicksTheRecordedPositionsAndLeavesTheRestUnset()
        {
            var combination = Combination();
            var index = new CombinationResultsExtremeIndex(new CombinationResultsExtremeSectionForces
            {
                MaxN = combination.Results[1],
                Results = new List<SectionForces3D> { combination.Results[3], combination.Results[0] },
            });

            var result = new CombinationResultsExtremeSectionForces();
            index.Init(ref result, combination.Results);

            Assert.Same(combination.Results[1], result.MaxN);
            Assert.Null(result.MinN);
            Assert.Null(result.MaxM);
            Assert.Equal(new[] { combination.Results[3], combination.Results[0] }, result.Results);
        }

        [Fact]
        public void SelfWeightIsScaledAndTheDeflectionDividedByStiffnessOnlyWhereItHasTheExtreme()
        {
            var result = new CombinationResultsExtremeSectionForces
            {
                MinN = new SectionForces3D { Wz = 400000, Nx = 1 },
                MaxN = new SectionForces3D { Wz = 5 },
                Results = new List<SectionForces3D> { new SectionForces3D { Wz = 0, Wy = 210000 } },
            };
            var selfWeight = new CombinationResultsExtremeSectionForces
            {
                MinN = new SectionForces3D { Wz = 10000, Nx = 2 },
                Results = new List<SectionForces3D> { new SectionForces3D { Wz = 420000 } },
            };

            new CombinationResultsExtremeIndex(new CombinationResultsExtremeSectionForces())
                .SumWithCoeff(result, selfWeight, 2f, 1000, 10);

            Assert.Equal(42, result.MinN.Wz, 9);
            Assert.Equal(5, result.MinN.Nx);
            Assert.Equal(5, result.MaxN.Wz);
            Assert.Equal(84, result.Results[0].Wz, 9);
            Assert.Equal(21, result.Results[0].Wy, 9);
        }

        [Fact]
        public void MinMaxReplacesOnlyTheExtremesTheOtherSetHolds()
        {
            var kept = new SectionForces3D { My = 1 };
            var target = new CombinationResultsExtremeSectionForces { MinM = kept, MaxM = new SectionForces3D { My = 2 } };
            var source = new CombinationResultsExtremeSectionForces
            {
                MaxM = Section(3, 4, my: 9),
                Results = new List<SectionForces3D> { Section(1, 2, my: 5) },
            };

            target.SetMinMax(source);

            Assert.Same(kept, target.MinM);
            Assert.NotSame(source.MaxM, target.MaxM);
            Assert.Equal((9.0, 3.0, 4), (target.MaxM.My, target.MaxM.SectionId, target.MaxM.SectionIndex));
            Assert.Equal(5, Assert.Single(target.Results).My);

            target.Set(new CombinationResultsExtremeSectionForces());
            Assert.Null(target.MinM);
            Assert.Empty(target.Results);
        }

        [Fact]
        public void TheSpatialIndexAddsTheSelfWeightBeforeDividingTheDeflectionOnce()
        {
            var result = new CombinationResultsExtremeSectionForces { MinNy = new SectionForces3D { Wz = 400000 }, MinWz = new SectionForces3D { Wz = 400000 } };
            var selfWeight = new CombinationResultsExtremeSectionForces { MinNy = new SectionForces3D { Wz = 10000 }, MinWz = new SectionForces3D { Wz = 10000 } };

            new CombinationResultsExtremeIndex3D(new CombinationResultsExtremeSectionForces()).SumWithCoeff(result, selfWeight, 2f, 1000, 10);

            Assert.Equal(42, result.MinNy.Wz, 9);
            Assert.Equal(42, result.MinWz.Wz, 9);
        }

        [Fact]
        public void TheSpatialIndexAlsoRebuildsTheExtremesAboutTheMinorAxis()
        {
            var combination = Combination();
            var index = new CombinationResultsExtremeIndex3D(new CombinationResultsExtremeSectionForces
            {
                MaxM = combination.Results[3],
                MaxVz = combination.Results[2],
                MinMz = combination.Results[1],
            });

            var rebuilt = new CombinationResultsExtremeSectionForces();
            index.AddSectionForces(x => Section(x, 0, my: 1, vz: 1), x => 0, rebuilt, null, combination);

            Assert.Equal(39, rebuilt.MaxM.My);
            Assert.Equal((29.0, 1.0), (rebuilt.MaxVz.My, rebuilt.MaxVz.Vz));
            Assert.Equal(19, rebuilt.MinMz.My);
            Assert.Null(rebuilt.MaxMz);

            var restored = new CombinationResultsExtremeSectionForces();
            index.Init(ref restored, combination.Results);
            Assert.Same(combination.Results[2], restored.MaxVz);
            Assert.Same(combination.Results[1], restored.MinMz);
            Assert.Null(restored.MinVy);
        }
    }
}
