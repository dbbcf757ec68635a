namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SectionResult.SuppressLtbSP.
    /// </summary>
    internal static class CacheSlot08
    {
        internal static bool Invoke(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.SuppressLtbSP;
    }
}
