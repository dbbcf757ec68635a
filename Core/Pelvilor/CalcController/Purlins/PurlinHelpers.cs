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
        /// The per-combination results merged into the governing one, with the combinations that
        /// govern download, uplift and deflection: the same merge as the other purlin and rail
        /// checks (CheckResultsHelper.CombineExtremeNew). Its combinations stand in the profile
        /// result, so the last item stays null.
        /// </summary>
        public static (ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical) GetCriticalResult(
            IList<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> results)
        {
            var combined = CheckResultsHelper.CombineExtremeNew(results.ToList());
            return (combined.profileResult, combined.negativeDeflectionResults, combined.Max_NuzDeflection, combined.Min_NuzDeflection, null);
        }

        /// <summary>
        /// The fire results merged as the other checks merge them (CheckResultsHelper.CombineExtremeFireNew).
        /// </summary>
        public static (FireResistance, NegativeDeflectionInfo, double?, double?) GetCriticalFireResistance(
            IList<(ProfileResult, NegativeDeflectionInfo, double?, double?, CombinationCritical)> results) =>
            CheckResultsHelper.CombineExtremeFireNew(results.ToList());

        public static bool IsFirstAcc(EavesData data) => data.CanBeAccidental1();

        public static bool IsSecondAcc(EavesData data) => data.CanBeAccidental2();
    }
}
