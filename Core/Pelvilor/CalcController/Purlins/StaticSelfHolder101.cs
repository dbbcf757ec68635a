using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: constructs SameSpanResultsSleevedButt.
    /// </summary>
    internal static class StaticSelfHolder101
    {
        internal static SameSpanResultsSleevedButt Invoke(IList<ProfileResult> profileResults, IList<LoadingResult> loadingResults, StabilityRestriction purlinStability) => new SameSpanResultsSleevedButt(profileResults, loadingResults, purlinStability);
    }
}
