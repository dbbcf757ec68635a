using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetInputParamsFRY.
    /// </summary>
    internal static class SentinelHolder121
    {
        internal static InputParams Invoke(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParamsFRY(data, combinations, bayIndex);
    }
}
