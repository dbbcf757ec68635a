using Pelvilor.CalcController.Checks;
using PurlinChecks;
using Xunit;

namespace ZalveVan.Tests.Part054Checks
{
    public class ProfileCheckBaseTests
    {
        private static readonly Calibration[] Steps =
        {
            new Calibration { Weight = 0.2, Offset = 0.1, Scale = 0.1, Bias = 0.0 },
            new Calibration { Weight = 0.5, Offset = 0.3, Scale = 0.2, Bias = 0.1 },
        };

        [Fact]
        public void GoverningSectionStepIsFoundInTheFullListAndTheResistanceCheckGivesNoStep()
        {
            var result = new ProfileResult();
            Assert.Equal(1, ProfileCheckBase.FindDownIndex(result, Steps, 0.4));
            Assert.Equal(0.5, result.C1D);
            Assert.Equal(0.4, result.C4D);

            // Only the first step allowed: the resistance check (C4, 0.4) governs.
            var filtered = new ProfileResult();
            Assert.Equal(-1, ProfileCheckBase.FindDownIndex(filtered, Steps, 0.4, new[] { 0 }));
            Assert.Equal(0.4, filtered.DownloadCheck);
        }
    }
}
