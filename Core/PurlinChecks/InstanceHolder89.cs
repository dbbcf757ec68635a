using GALVENO.Services.Common;
using Pelvilor.CalcController.Purlins;
using Pelvilor.DataModel.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls SameSpanController.CanCalculateBayAsStandard.
    /// </summary>
    internal static class InstanceHolder89
    {
        internal static bool c949c1f9717b25ab294829b24496140f0(int bayIndexProfile, IServiceInputParam serviceInputParam, SameSpanData data, SameSpanController.WindValidationType validate) => SameSpanController.CanCalculateBayAsStandard(bayIndexProfile, serviceInputParam, data, validate);
    }
}
