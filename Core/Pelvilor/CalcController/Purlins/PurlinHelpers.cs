using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Shared steps of the purlin controllers: picking the governing result over the combinations
    /// and whether the accidental snow situations apply to the member's country.
    /// </summary>
    public static class PurlinHelpers
    {
        /// <summary>
        /// The entry whose profile result has the highest utilisation (Check); the first one on a tie,
        /// the default for an empty list.
        /// </summary>
        public static (ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical) GetCriticalResult(
            IList<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> results)
        {
            return results.Aggregate(default((ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)),
                (best, next) => best.Item1 == null || next.Item1.Check > best.Item1.Check ? next : best);
        }

        /// <summary>
        /// The fire resistance, with its combination, of the entry whose fire result has the highest
        /// utilisation; (null, null) when no entry has one.
        /// </summary>
        public static (FireResistance, CombinationCritical) GetCriticalFireResistance(
            IList<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> results)
        {
            var critical = results.Where(r => r.Item1?.FireResistance?.ProfileResult != null)
                .OrderByDescending(r => r.Item1.FireResistance.ProfileResult.Check).FirstOrDefault();
            return (critical.Item1?.FireResistance, critical.Item5);
        }

        public static bool IsFirstAcc(EavesData data) => data.CanBeAccidental1();

        public static bool IsSecondAcc(EavesData data) => data.CanBeAccidental2();
    }
}
