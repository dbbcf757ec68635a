using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Xunit;

namespace ZalveVan.Tests.Part054
{
    public class CombinationTests
    {
        private static LoadCase Case(CountryCode country, TypeOfLoadCase type, double altitude = 0)
        {
            return CombinationGenerator.GenerateDefaultLoadCasesP(country, new LoadCaseSettings { Altitude = altitude })
                .Single(lc => lc.TypeOfLoadCase == type);
        }

        [Fact]
        public void CreateDefaultBuildsTheEcSetWithRunningIndices()
        {
            var settings = new LoadCaseSettings();
            var result = CombinationGenerator.CreateDefault(CountryCode.CZ, settings, CombinationStructure.MainPurlin, CombinationsFormula.EC0, false);

            Assert.Equal(CombinationStructure.MainPurlin, settings.CombinationStructure);
            Assert.Equal(CombinationsFormula.e610ab, result.CombinationsULS.CombinationsFormula);
            Assert.Equal(Enumerable.Range(1, 10), result.CombinationsULS.Combinations.Select(c => c.Index));
            Assert.Equal(Enumerable.Range(11, 6), result.CombinationsSLS.Combinations.Select(c => c.Index));
            var accidental = result.CombinationsAccidental.Combinations;
            Assert.Equal(Enumerable.Range(17, accidental.Count), accidental.Select(c => c.Index));
            Assert.Equal(0.75f, result.LoadCases.Single(lc => lc.TypeOfLoadCase == TypeOfLoadCase.AL).Psi1);
        }

        [Fact]
        public void FormulaSixTenGivesTheSingleFormulaSet()
        {
            // The menu's default combinations and the editor's reset ask for e610.
            var result = CombinationGenerator.CreateDefault(CountryCode.CZ, new LoadCaseSettings(), CombinationStructure.Roof, CombinationsFormula.e610, false);

            Assert.Equal(CombinationsFormula.e610, result.CombinationsULS.CombinationsFormula);
            Assert.Equal(7, result.CombinationsULS.Combinations.Count);
            Assert.All(result.CombinationsULS.Combinations, c => Assert.Equal(CombinationFormula.DefaultULS, c.CombinationFormula));
        }

        [Fact]
        public void StandardSetForLuxembourgContinuesSlsAfterUls()
        {
            var result = CombinationGenerator.CreateDefault(CountryCode.LU, new LoadCaseSettings(), CombinationStructure.Roof, CombinationsFormula.EC0, false);

            Assert.Equal(CombinationsFormula.Combination, result.CombinationsULS.CombinationsFormula);
            int lastUls = result.CombinationsULS.Combinations.Max(c => c.Index);
            Assert.Equal(lastUls + 1, result.CombinationsSLS.Combinations.Min(c => c.Index));
            Assert.Equal(ReportTypeEnum.Detail, result.CombinationReportSettings.ReportType);
        }

        [Fact]
        public void TheEuropeanDefaultGetsTheEnSetAndRussiaNone()
        {
            // CEN is the start's country for any system language it does not list.
            var en = CombinationGenerator.CreateDefault(CountryCode.CEN, new LoadCaseSettings(), CombinationStructure.Roof, CombinationsFormula.EC0, false);
            Assert.Equal(10, en.CombinationsULS.Combinations.Count);

            Assert.Throws<NotImplementedException>(() =>
                CombinationGenerator.CreateDefault(CountryCode.RU, new LoadCaseSettings(), CombinationStructure.Roof, CombinationsFormula.EC0, false));
        }

        [Fact]
        public void InitWithoutSettingsUsesTheSlovakFormulaAndCopiesItsFlags()
        {
            var result = CombinationGenerator.InitCombinationsAndLoadCases(CountryCode.SK, CombinationStructure.Wall);

            Assert.True(result.OneRoofBuilding_SK);
            Assert.False(result.Psi1AndPsi2_SK);
            Assert.Equal(CombinationStructure.Wall, result.CombinationStructure);
        }

        [Fact]
        public void CountriesKeepTheirOwnShortTermFactors()
        {
            Assert.Equal(1f, Case(CountryCode.De, TypeOfLoadCase.AL).Psi1);
            Assert.Equal(0.75f, Case(CountryCode.CZ, TypeOfLoadCase.AL).Psi1);
            Assert.Equal(0.75f, Case(CountryCode.PL, TypeOfLoadCase.PAL).Psi1);
            Assert.Equal(1.35f, Case(CountryCode.PL, TypeOfLoadCase.SW).Gamma);
        }

        [Fact]
        public void SnowFactorsFollowTheAltitude()
        {
            Assert.Equal(0.5f, Case(CountryCode.CEN, TypeOfLoadCase.PSN, 1000).Psi0);
            Assert.Equal(0.7f, Case(CountryCode.CEN, TypeOfLoadCase.PSN, 1001).Psi0);
            Assert.Equal(0.2f, Case(CountryCode.CEN, TypeOfLoadCase.PSN, 1001).Psi2);
        }

        [Fact]
        public void MultiplyTakesTheSelectedFactorsAndSkipsMissingOnes()
        {
            var permanent = Case(CountryCode.CZ, TypeOfLoadCase.SW);
            var imposed = Case(CountryCode.CZ, TypeOfLoadCase.ILh);
            var uls = new Combination { CombinationType = CombinationType.ULS };

            Assert.Equal(1.35 * 0.8518518f, permanent.Multiply(Multiply.Gamma | Multiply.Jsi_fi, uls, CountryCode.CZ), 5);
            Assert.Equal(1.35, permanent.Multiply(Multiply.Gamma | Multiply.Psi0, uls, CountryCode.CZ), 5);
            Assert.Equal(1.5 * 0.7, imposed.Multiply(Multiply.Multiply5, uls, CountryCode.CZ), 5);
            Assert.Equal(0, permanent.Multiply(Multiply.Psi1, uls, CountryCode.CZ));
            Assert.Equal(1, permanent.Multiply(Multiply.Psi1 | Multiply.zero, uls, CountryCode.CZ));
        }

        [Fact]
        public void CombinationLabelsNameTheLoadSituationsOfTheDataModel()
        {
            var combination = new Combination { Index = 3, Id = 17, LoadSituation = LoadSituationType.UDP, LoadSituationHorizontal = LoadSituationType.FireUDP };

            Assert.Equal("KZ3 (17) (UDP FireUDP)", ExtensionMethods.GetCombinationVMName(combination));
        }

        [Fact]
        public void SlovakServiceabilityUsesItsOwnPsi0()
        {
            var imposed = Case(CountryCode.SK, TypeOfLoadCase.ILh);
            imposed.Psi0SkSLS = 0.5f;
            var sls = new Combination { CombinationType = CombinationType.CZ_GZ_SLS };

            Assert.Equal(0.5, imposed.Multiply(Multiply.Psi0, sls, CountryCode.SK), 5);
            Assert.Equal(0.7, imposed.Multiply(Multiply.Psi0, sls, CountryCode.CZ), 5);
        }

        [Fact]
        public void RoofProviderReturnsTheGoverningUlsRow()
        {
            var provider = CombiProvider.GetRoofCombiProvider(CountryCode.CZ);
            var settings = new CombiProvider.CombiSettings { LoadSituation = LoadSituationType.UDP, Altitude = 1200, Psi0 = 0.7f };
            IList<double> values = new double[] { 1, 1, 1, 0.5, 2, 1, 0 };

            var all = provider.GetUlsCombinations(null, settings);
            var governing = provider.GetUlsCombinations(values, settings).Single();

            Assert.Equal(all.Max(row => CombiProvider.Evaluate(values, row)), CombiProvider.Evaluate(values, governing), 5);
            Assert.Contains(all, row => row[4] == 1.05f);
            Assert.Equal(CombinationType.SLS, provider.GetSlsCombinations(settings).First().CombinationType);
        }

        [Fact]
        public void SituationsWithoutRowsGiveTheZeroRowOrThrow()
        {
            var provider = CombiProvider.GetRoofCombiProvider(CountryCode.PL);

            var rows = provider.GetSlsCombinations(null, new CombiProvider.CombiSettings { LoadSituation = LoadSituationType.FireWUPL });
            Assert.All(rows.Single(), c => Assert.Equal(0f, c));
            Assert.Throws<NotImplementedException>(() =>
                provider.GetSlsCombinations(null, new CombiProvider.CombiSettings { LoadSituation = LoadSituationType.All }));
            Assert.Throws<NotImplementedException>(() => CombiProvider.GetRoofCombiProvider(CountryCode.De));
        }

        [Fact]
        public void EvaluateSumsOnlyTheSharedLength()
        {
            Assert.Equal(7.6, CombiProvider.Evaluate(new double[] { 1, 1, 1, 2, 0, 1, 0 }, new[] { 1.2f, 1.2f, 1.2f, 1.6f, 0, 0.8f, 0, 5f }), 5);
        }
    }
}
