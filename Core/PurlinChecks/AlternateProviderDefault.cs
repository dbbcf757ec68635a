using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// Combination rows of the alternative table (AlternativeCombinationTable); CZ and EN take it as it is, the other countries
    /// of the family derive from it.
    /// </summary>
    internal class AlternateProviderDefault : CombiProvider
    {
        public override CountryCode CountryCode => CountryCode.CZ;

        protected override IList<float[]> GetSlsUdpCombinations()
        {
            return AlternativeCombinationTable.SlsCombinations();
        }

        protected override IList<float[]> GetSlsWuplCombinations()
        {
            return AlternativeCombinationTable.SlsRareCombinations();
        }

        protected override IList<float[]> GetUlsUdpCombinations(double altitude, float psi0)
        {
            return AlternativeCombinationTable.UlsCombinations();
        }

        protected override IList<float[]> GetUlsWuplCombinations()
        {
            return AlternativeCombinationTable.UlsAccidentalCombinations();
        }

        protected override IList<float[]> GetSlsWUOnlyCombinations()
        {
            return AlternativeCombinationTable.SlsDeadLoadOnlyCombinations();
        }
    }
}
