using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Purlins;
using PurlinChecks;
using Xunit;

namespace ZalveVan.Tests.Part054
{
    public class InputParamsFactoryTests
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

        // Loadings per m² as the purlin controllers build them (downward positive, uplift negated);
        // the member's self weight is the SW case of the combinations, not a loading.
        private static readonly Dictionary<TypeOfLoadCase, double> Loads = new Dictionary<TypeOfLoadCase, double>
        {
            { TypeOfLoadCase.Dead, 500 }, { TypeOfLoadCase.SN1, 1000 }, { TypeOfLoadCase.WUr, -2000 }
        };

        private static readonly CombinationCritical Snow = Combination(CombinationType.ULS, LoadSituationType.UDP,
            (TypeOfLoadCase.SW, 1.35), (TypeOfLoadCase.Dead, 1.35), (TypeOfLoadCase.SN1, 1.5));

        private static readonly CombinationCritical Uplift = Combination(CombinationType.ULS, LoadSituationType.WUPL,
            (TypeOfLoadCase.SW, 1.0), (TypeOfLoadCase.Dead, 1.0), (TypeOfLoadCase.WUr, 1.5));

        private static readonly CombinationCritical Service = Combination(CombinationType.SLS, LoadSituationType.UDP,
            (TypeOfLoadCase.SW, 1.0), (TypeOfLoadCase.Dead, 1.0), (TypeOfLoadCase.SN1, 1.0));

        // 20 kg/m: a self weight of 200 N/m.
        private static ProfileChars Profile()
        {
            var profile = new ProfileChars { Name = "Z200", Values = new double[(int)ProfileChar.Count] };
            profile.Values[(int)ProfileChar.m] = 20;
            return profile;
        }

        [Fact]
        public void SelfWeightIsAddedWithTheCoefficientOfTheGoverningCombination()
        {
            var input = new InputParams(Loads, 1.5, new List<CombinationCritical> { Snow, Uplift, Service }, 200, 250, 0, 0f, false, null);

            Assert.Equal(input.Qdd + 1.35 * 200, InputParamsFactory.GetQd(input, Profile()), 6);
            Assert.Equal(input.Qud + 1.0 * 200, InputParamsFactory.GetQu(input, Profile()), 6);
            Assert.Equal(input.Qdd, InputParamsFactory.GetDownLoad(input, ProfileChars.Empty), 6);

            // On a pitched roof only the self weight is split; the loadings come in their direction.
            double angle = Math.PI / 6;
            Assert.Equal(input.Qdd + 1.35 * 200 * Math.Cos(angle), InputParamsFactory.GetQdNormal(input, Profile(), angle), 6);
            Assert.Equal(input.Qud + 200 * Math.Sin(angle), InputParamsFactory.GetQuTangential(input, Profile(), angle), 6);

            // No uplift combination governs: nothing lifts, whatever the self weight.
            var downOnly = new InputParams(Loads, 1.5, new List<CombinationCritical> { Snow }, 200, 250, 0, 0f, false, null);
            Assert.Equal(0, InputParamsFactory.GetUpLoad(downOnly, Profile()));
        }

        [Fact]
        public void CharacteristicLoadComesFromTheServiceCombinationAndActsDownOrUp()
        {
            var input = new InputParams(Loads, 1.5, new List<CombinationCritical> { Snow, Uplift, Service }, 200, 250, 0, 0f, false, null);

            Assert.Equal(1.5 * 1500 + 200, InputParamsFactory.GetQdChar(input, Profile()), 6);
            Assert.True(InputParamsFactory.GetQdChar(input, Profile()) < InputParamsFactory.GetQd(input, Profile()));
            Assert.Equal(0, InputParamsFactory.GetQuChar(input, Profile()));

            var windService = Combination(CombinationType.SLS, LoadSituationType.WUPL, (TypeOfLoadCase.SW, 1.0), (TypeOfLoadCase.Dead, 1.0), (TypeOfLoadCase.WUr, 1.0));
            var lifting = new InputParams(Loads, 1.5, new List<CombinationCritical> { windService }, 200, 250, 0, 0f, false, null);
            Assert.Equal(1.5 * (500 - 2000) + 200, InputParamsFactory.GetQuChar(lifting, Profile()), 6);
            Assert.Equal(0, InputParamsFactory.GetQdChar(lifting, Profile()));
        }

        [Fact]
        public void SameCombinationMeansTheSameLoadCasesWithTheSameCoefficients()
        {
            var copy = Combination(CombinationType.ULS, LoadSituationType.UDP, (TypeOfLoadCase.SW, 1.35), (TypeOfLoadCase.Dead, 1.35), (TypeOfLoadCase.SN1, 1.5));
            var other = Combination(CombinationType.ULS, LoadSituationType.UDP, (TypeOfLoadCase.SW, 1.0), (TypeOfLoadCase.Dead, 1.35), (TypeOfLoadCase.SN1, 1.5));

            Assert.True(InputParamsFactory.IsSameCombination(Snow, copy));
            Assert.False(InputParamsFactory.IsSameCombination(Snow, other));
            Assert.False(InputParamsFactory.IsSameCombination(Snow, null));
            Assert.True(InputParamsFactory.IsSameCombination(null, null));
        }
    }
}
