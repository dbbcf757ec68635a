using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetInputParamsZ.
    /// </summary>
    internal static class CacheSlot139
    {
        internal static InputParams Invoke(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParamsZ(data, combinations, bayIndex);
    }
}
