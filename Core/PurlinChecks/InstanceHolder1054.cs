using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetInputParams.
    /// </summary>
    internal static class InstanceHolder1054
    {
        internal static InputParams Call(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParams(data, combinations, bayIndex);
        internal static InputParams Create(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParams(data, combinations, bayIndex);
        internal static InputParams Execute(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParams(data, combinations, bayIndex);
        internal static InputParams GetInputParams(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParams(data, combinations, bayIndex);
        internal static InputParams Invoke(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParams(data, combinations, bayIndex);
        internal static InputParams Merge2InputParams(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParams(data, combinations, bayIndex);
    }
}
