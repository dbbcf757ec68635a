using AnalysisModel;
using Xunit;

namespace ZalveVan.Tests.Part001
{
    public class CardsTests
    {
        [Fact]
        public void RecordsAreWrittenAsSolverCards()
        {
            var beam = new FemElement1D(FemElement1DType.Beam) { ID = 1, IdPhysicalType1D = 2, IdBeginNode = 3, IdEndNode = 4, DirectionZPrinciple = 1, EccentricityBeginZ = 0.0125 };
            Assert.Equal("CBAR    1       2       3       4       0.000   0.000   1.000           +       \n"
                       + "+                       0.      0.      0.0125  0.      0.      0.      ", beam.ToString());

            var material = new Material30 { ID = 3, WinklerModul = 5e7, ReductionFactor = 0.5 };
            Assert.Equal("MAT30   3       5.E+7   0.      YES     0.5     ", material.ToString());

            // Corner pressures that were never set stay blank.
            var load = new LoadSurface { ID = 1, IdElement = 7, LoadP1 = -2500.75, LoadN3 = 1, Sorl = "1" };
            Assert.StartsWith("PLOAD4  1       7       -2500.75                                        +", load.ToString());
        }

        [Fact]
        public void LoadStepRefusesZeroAndNearDuplicates()
        {
            var steps = new LSteps();

            Assert.False(steps.AddCoeff(0.0));
            Assert.True(steps.AddCoeff(0.5));
            Assert.False(steps.AddCoeff(0.5 + 1e-9));
        }
    }
}
