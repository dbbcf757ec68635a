using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls VariableSpanFemResultsService.GetResults.
    /// </summary>
    internal static class SingletonHolder90
    {
        internal static object c4b4a9b57e2cf43911d0d352e2916ab93(VariableSpanFemResultsService service, IDangerousCombinationUlsSls combination) => service.GetResults(combination);
    }
}
