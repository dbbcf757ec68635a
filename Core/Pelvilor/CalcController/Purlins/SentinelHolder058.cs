using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetInputParamsFRZ.
    /// </summary>
    internal static class SentinelHolder058
    {
        internal static InputParams Invoke(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParamsFRZ(data, combinations, bayIndex);
    }
}
