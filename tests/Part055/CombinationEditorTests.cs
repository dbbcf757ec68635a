using System.Collections.Generic;
using System.Linq;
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
    }
}
