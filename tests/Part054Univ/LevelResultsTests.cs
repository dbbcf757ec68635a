using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Univ
{
    /// <summary>
    /// The universal module's profile search keeps a level only when it passes: its worst check
    /// over all beams decides the bisection, and every beam must pass for a lighter set to win.
    /// </summary>
    public class LevelResultsTests
    {
        private static BeamChecks Beam(params double[] deflectionChecks)
        {
            var results = new List<ProfileResult>();
            foreach (var check in deflectionChecks)
            {
                results.Add(new ProfileResult { DeflectionCheck = check });
            }
            return new BeamChecks { ProfileResult = results };
        }

        [Fact]
        public void TheWorstCheckOfAnyBeamFailsTheLevel()
        {
            var level = new LevelResults { BeamChecks = new List<BeamChecks> { Beam(0.4, 0.7), Beam(1.2) } };

            Assert.Equal(1.2, level.MaxCheck, 9);
            Assert.False(level.AllVerified);

            level.BeamChecks[1] = Beam(0.95);

            Assert.Equal(0.95, level.MaxCheck, 9);
            Assert.True(level.AllVerified);
        }
    }
}
