using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054
{
    public class InputParamsTests
    {
        private static CombinationCritical Combination(CombinationType type, LoadSituationType situation, params (TypeOfLoadCase Type, double Coeff)[] cases)
        {
            return new CombinationCritical
            {
                CombinationType = type,
                LoadSituation = situation,
                LoadCase = cases.Select(c => new LoadCaseCalc { TypeOfLoadCase = c.Type, Coeff = c.Coeff }).ToList()
            };
        }

        // Loadings as the purlin controllers build them: per m², downward positive, uplift negated.
        private static readonly Dictionary<TypeOfLoadCase, double> Loads = new Dictionary<TypeOfLoadCase, double>
        {
            { TypeOfLoadCase.Dead, 500 }, { TypeOfLoadCase.SN1, 1000 }, { TypeOfLoadCase.WUr, -800 }, { TypeOfLoadCase.SAd1, 3000 }
        };

        [Fact]
        public void DesignLoadsComeFromTheGoverningCombinationsTimesTheLoadWidth()
        {
            var snow = Combination(CombinationType.ULS, LoadSituationType.UDP, (TypeOfLoadCase.Dead, 1.35), (TypeOfLoadCase.SN1, 1.5));
            var dead = Combination(CombinationType.ULS, LoadSituationType.UDP, (TypeOfLoadCase.Dead, 1.35));
            var uplift = Combination(CombinationType.ULS, LoadSituationType.WUPL, (TypeOfLoadCase.Dead, 1.0), (TypeOfLoadCase.WUr, 1.5));
            var service = Combination(CombinationType.SLS, LoadSituationType.UDP, (TypeOfLoadCase.Dead, 1.0), (TypeOfLoadCase.SN1, 1.0));

            // The argument form of SameSpanController.GetInputParams.
            var input = new InputParams(Loads, 1.5, new List<CombinationCritical> { dead, snow, uplift, service }, 200, 250, 12000, 0f, false, null);

            Assert.Equal(1.5 * (1.35 * 500 + 1.5 * 1000), input.Qdd, 6);
            Assert.Equal(1.5 * (500 - 1.5 * 800), input.Qud, 6);
            Assert.Same(snow, input.CombiDownloadDesignNew);
            Assert.Same(uplift, input.CombiUpliftDesignNew);
            Assert.Same(service, input.CombinationCriticalSLS);
            Assert.Same(snow, input.CombinationCritical);
            Assert.Equal(12000, input.N);
            Assert.True(input.HasForce);
            Assert.Equal(250, input.PositionDimension2);
            Assert.Equal(1.5 * 1500, input.AdditionalDeflectionLoad, 6);

            // The loading summary of the results: per m², with the fire input as its fire part.
            var fire = new InputParams(Loads, 1.5, new List<CombinationCritical> { dead }, 200, 250, 0, 0.2f, false, null);
            var loading = input.GetLoadingResult(fire);
            Assert.Equal(1.35 * 500 + 1.5 * 1000, loading.UlsDownload, 6);
            Assert.Equal(500 - 1.5 * 800, loading.UlsUplift, 6);
            Assert.Equal(1500, loading.Sls, 6);
            Assert.Equal(1.35 * 500, loading.UlsDownloadFR, 6);
            Assert.Equal(fire.Qdd, loading.FireDownloadCoefficient, 6);
        }

        [Fact]
        public void AccidentalSnowCountsOnlyWhenAddedAndNothingLiftsWithoutNegativeLoad()
        {
            var snow = Combination(CombinationType.ULS, LoadSituationType.UDP, (TypeOfLoadCase.Dead, 1.35), (TypeOfLoadCase.SN1, 1.5));
            var accidental = Combination(CombinationType.ULS, LoadSituationType.ACEXSD, (TypeOfLoadCase.Dead, 1.0), (TypeOfLoadCase.SAd1, 1.0));
            var combinations = new List<CombinationCritical> { snow, accidental };

            var without = new InputParams(Loads, 1.0, combinations, 200, 250, 0, 0f, false, null);
            var with = new InputParams(Loads, 1.0, combinations, 200, 250, 0, 0f, true, null);

            Assert.Same(snow, without.CombinationCriticalDownLoad);
            Assert.Same(accidental, with.CombinationCriticalDownLoad);
            Assert.Equal(3500, with.Qdd, 6);
            Assert.Null(with.CombinationCriticalUplift);
            Assert.Equal(0, with.Qud);
            Assert.False(with.HasForce);
        }
    }
}
