using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetInputParamsFR.
    /// </summary>
    internal static class SelfInstanceHolder010
    {
        internal static InputParams Create(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParamsFR(data, combinations, bayIndex);
        internal static InputParams Invoke(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParamsFR(data, combinations, bayIndex);
    }
}
