using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common.Combinations;
using Pelvilor.DataModel;
using Xunit;

namespace ZalveVan.Tests.Part055
{
    public class CombinationEditorTests
    {
        private static LoadCaseInCombiVM Row(Multiply multiply)
        {
            var loadCases = new List<LoadCaseVM> { new LoadCaseVM("SW", TypeOfLoadCase.SW, 1.35f, 0.85f, 0.7f, 0.5f, 0.3f, 0.6f, CombinationStructure.Roof) };
            var data = new Combination { CombiInfo = "CO1", LoadCases = new List<LoadCaseInCombination> { new LoadCaseInCombination(TypeOfLoadCase.SW, multiply) } };
            return new CombinationsVM(new CombinationViewModel(), data, loadCases, 1).LoadCasesInCombiVM.Single();
        }

        [Fact]
        public void PermanentLoadTakesGammaAndXiFromItsFlags()
        {
            var gammaXi = Row(Multiply.Gamma | Multiply.ξ);
            Assert.Equal(1.35f, gammaXi.Gamma, 3);
            Assert.Equal(0.85f, gammaXi.Psi, 3);

            var unfavourable = Row(Multiply.Gamma | Multiply.zero);
            Assert.Equal(1f, unfavourable.Gamma, 3);
            Assert.Equal(1f, unfavourable.Psi, 3);
        }

        [Fact]
        public void PsiEditsAreKeptWhenTheyMatchTheFactorGivenFirst()
        {
            var snow = new LoadCaseVM("SN", TypeOfLoadCase.SN1, 1.5f, 1f, 0.5f, 0.2f, 0f, 0.6f, CombinationStructure.Roof);
            snow.Psi = 0.7f;
            snow.Psi = 0.5f;
            Assert.Equal(0.5f, snow.Psi0);

            snow.UsePsi0SkSLS = true;
            snow.Psi0 = 0.5f;
            Assert.Equal(0.5f, snow.Psi0SkSLS);
        }

        private static object Editor(CombinationViewModel editor, string method, params object[] args)
            => typeof(CombinationViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, args);

        /// <summary>
        /// The editor's roof page over the default roof data: its structure filters keep every load
        /// case and combination, and what OK writes back in user mode (a snow factor edited in a row,
        /// a combination switched off) is what the checks take, under the names the editor shows.
        /// </summary>
        [Fact]
        public void RoofPageShowsTheDefaultSetAndItsUserEditsReachTheChecks()
        {
            var data = CombinationGenerator.InitCombinationsAndLoadCases(CountryCode.CZ, CombinationStructure.Roof);
            var editor = new CombinationViewModel();
            var loadCases = (List<LoadCaseVM>)Editor(editor, "GenerateLoadcaseVM", data.LoadCases, CombinationStructure.Roof);
            var rows = (ObservableCollection<CombinationsVM>)Editor(editor, "GenerateCombinationsVM", data.CombinationsULS, loadCases, CombinationStructure.Roof);
            Assert.Equal(data.LoadCases.Count, loadCases.Count);
            Assert.Equal(data.CombinationsULS.Combinations.Count, rows.Count);

            var snowRow = rows.First(r => r.LoadCasesInCombiVM.Any(l => l.TypeOfLoadCase == TypeOfLoadCase.SN1 && l.Psi == 1f));
            snowRow.LoadCasesInCombiVM.Single(l => l.TypeOfLoadCase == TypeOfLoadCase.SN1).Gamma = 1.65f;
            rows.Last().IsCombinationUsed = false;
            var page = new TypeCombinationsViewModel(editor) { Combinations = rows, LoadCases = loadCases };

            var user = CalculationController.GetCriticalCombinations(CountryCode.CZ, CombinationStructure.Roof, page.GetCombinations(true).Combinations, page.GetLoadCases());
            var defaults = CalculationController.GetCriticalCombinations(CountryCode.CZ, CombinationStructure.Roof, page.GetCombinations(false).Combinations, page.GetLoadCases());

            Assert.Equal(rows.Count - 1, user.Count);
            var snow = user.Single(c => c.Name == snowRow.CombiInfo);
            Assert.Equal(1.65, snow.LoadCase.Single(l => l.TypeOfLoadCase == TypeOfLoadCase.SN1).Coeff, 5);
            Assert.Equal(1.5, defaults.Single(c => c.Name == snowRow.CombiInfo).LoadCase.Single(l => l.TypeOfLoadCase == TypeOfLoadCase.SN1).Coeff, 5);
            Assert.Equal(rows.Take(rows.Count - 1).Select(r => r.CombiInfo), user.Select(c => c.Name));
        }
    }
}
