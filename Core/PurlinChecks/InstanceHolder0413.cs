namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SectionResult.Position.
    /// </summary>
    internal static class InstanceHolder0413
    {
        internal static double Invoke(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.Position;
    }
}
