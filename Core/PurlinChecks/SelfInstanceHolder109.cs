using GALVENO.Services.Common;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls SameSpanController.CanCalculateBaysForCombi_AsStandard.
    /// </summary>
    internal static class SelfInstanceHolder109
    {
        internal static bool c949c1f9717b25ab294829b24496140f0(int bayIndex, IDangerousCombinationUlsSls combi, IServiceInputParam serviceInputParam, SameSpanData data) => SameSpanController.CanCalculateBaysForCombi_AsStandard(bayIndex, combi, serviceInputParam, data);
    }
}
