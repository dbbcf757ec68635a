using Pelvilor.CalcController;
using Pelvilor.CalcController.Purlins;

namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: calls SameSpanController.GetCheckDeflection.
    /// </summary>
    internal static class InstanceHolder1182
    {
        internal static double c949c1f9717b25ab294829b24496140f0(IDangerousCombinationUlsSls combi, IFemResultsService femResultsService, int bayIndex) => SameSpanController.GetCheckDeflection(combi, femResultsService, bayIndex);
    }
}
