using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;

namespace PurlinChecks
{
    /// <summary>
    /// Combination rows of the reduced table (ReducedCombinationTable); CZ and EN take it as it is, the other countries
    /// of the family derive from it.
    /// </summary>
    internal class SpecialProviderDefault : CombiProvider
    {
        public override CountryCode CountryCode => CountryCode.CZ;

        protected override IList<float[]> GetSlsUdpCombinations()
        {
            return ReducedCombinationTable.SlsCombinations();
        }

        protected override IList<float[]> GetSlsWuplCombinations()
        {
            return ReducedCombinationTable.SlsRareCombinations();
        }

        protected override IList<float[]> GetUlsUdpCombinations(double altitude, float psi0)
        {
            return ReducedCombinationTable.UlsCombinations();
        }

        protected override IList<float[]> GetUlsWuplCombinations()
        {
            return ReducedCombinationTable.UlsAccidentalCombinations();
        }

        protected override IList<float[]> GetSpecialUdpCombinations()
        {
            return ReducedCombinationTable.UlsSpecialCombinations();
        }

        protected override IList<float[]> GetUlsUdpFireResistanceCombinations(float psi0FireResistance)
        {
            return ReducedCombinationTable.UlsFireCombinations();
        }
    }
}
