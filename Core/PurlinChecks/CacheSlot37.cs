using GALVENO.Services.Common;
using Pelvilor.CalcController.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads VariableSpanFemResultsService.ServiceInputParam.
    /// </summary>
    internal static class CacheSlot37
    {
        internal static IServiceInputParam c4b4a9b57e2cf43911d0d352e2916ab93(VariableSpanFemResultsService service) => service.ServiceInputParam;
    }
}
