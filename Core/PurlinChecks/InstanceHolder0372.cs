namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SectionResult.IsLap.
    /// </summary>
    internal static class InstanceHolder0372
    {
        internal static bool Invoke(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.IsLap;
    }
}
