using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// Combination rows of the base table (BaseCombinationTable); CZ and EN take it as it is, the other countries
    /// of the family derive from it.
    /// </summary>
    internal class BaseProviderDefault : CombiProvider
    {
        public override CountryCode CountryCode => CountryCode.CZ;

        protected override IList<float[]> GetSlsUdpCombinations()
        {
            return BaseCombinationTable.SlsCombinations();
        }

        protected override IList<float[]> GetSlsWuplCombinations()
        {
            return BaseCombinationTable.SlsRareCombinations();
        }

        protected override IList<float[]> GetUlsUdpCombinations(double altitude, float psi0)
        {
            return BaseCombinationTable.UlsCombinations();
        }

        protected override IList<float[]> GetUlsWuplCombinations()
        {
            return BaseCombinationTable.UlsAccidentalCombinations();
        }

        protected override IList<float[]> GetSlsILOnlyCombinations()
        {
            return BaseCombinationTable.SlsIlOnlyCombinations();
        }
    }
}
