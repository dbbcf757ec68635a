using System.Collections.Generic;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetInputParamsY.
    /// </summary>
    internal static class SingletonHolder030
    {
        internal static InputParams Invoke(SameSpanData data, IList<CombinationCritical> combinations, int? bayIndex) => SameSpanController.GetInputParamsY(data, combinations, bayIndex);
    }
}
