using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// Result names that the arched roof's legends read from each zone's result.
    /// </summary>
    internal static class CalcResourceManager
    {
        internal const string CN = nameof(WLTRegionResult.Cpnet);
    }
}
