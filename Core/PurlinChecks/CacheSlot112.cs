using CI.StructModel.Loading;
using Pelvilor.CalcController.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls VariableSpanFemResultsService.GetResultInPosition.
    /// </summary>
    internal static class CacheSlot112
    {
        internal static double c4b4a9b57e2cf43911d0d352e2916ab93(VariableSpanFemResultsService service, int memberIndex, bool isTopFlange, CombiDescription combiDescr, int magnitude) => service.GetResultInPosition(memberIndex, isTopFlange, combiDescr, magnitude);
    }
}
