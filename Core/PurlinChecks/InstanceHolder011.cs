using Pelvilor.CalcController;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls IFemResultsService.GetResults.
    /// </summary>
    internal static class InstanceHolder011
    {
        internal static object c4b4a9b57e2cf43911d0d352e2916ab93(IFemResultsService service, IDangerousCombinationUlsSls combination) => service.GetResults(combination);
    }
}
