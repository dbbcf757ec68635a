using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetCriticalCombinations.
    /// </summary>
    internal static class InstanceHolder140
    {
        internal static IList<CombinationCritical> Invoke(SameSpanData data) => SameSpanController.GetCriticalCombinations(data);
    }
}
