namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SectionResult.SuppressLtb.
    /// </summary>
    internal static class SelfInstanceHolder001
    {
        internal static bool Invoke(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.SuppressLtb;
    }
}
