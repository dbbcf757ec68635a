using System.Collections.Generic;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Xunit;

namespace ZalveVan.Tests.Part054
{
    public class FireResultsTests
    {
        private static (ProfileResult, NegativeDeflectionInfo, double?, double?) Entry(double timeToCritical, double check, double criticalTemperature) =>
            (new ProfileResult
            {
                FireResistance = new FireResistance
                {
                    FireResistanceMethod = FireResistanceMethod.CriticalTemperature,
                    FireResistanceType = FireResistanceType.R30,
                    FR_timeDownLoad = timeToCritical,
                    θ_critDownLoad = criticalTemperature,
                    ProfileResult = new ProfileResult { C1D = check },
                },
            }, null, null, null);

        [Fact]
        public void UnderTheCriticalTemperatureMethodTheShortestTimeToTheCriticalTemperatureGoverns()
        {
            // The second combination reaches its critical temperature first, though its room
            // temperature ratio is the smaller one.
            var combined = CheckResultsHelper.CombineExtremeFire(new List<(ProfileResult, NegativeDeflectionInfo, double?, double?)>
            {
                Entry(3600, 0.9, 600),
                Entry(1200, 0.3, 500),
            });

            Assert.Equal(500, combined.profileResult.θ_critDownLoad);
            Assert.Equal(1200, combined.profileResult.FR_timeDownLoad);
        }
            [Fact]
        public void TheCriticalTemperatureTimeCountsInTheProfilesOverallCheck()
        {
            // R30 needs 1800 s; the critical temperature is reached after 1200 s: 1.5.
            var result = Entry(1200, 0.3, 500).Item1;

            Assert.Equal(1.5, result.Check, 9);
            Assert.False(result.Status);
        }
    }
}
