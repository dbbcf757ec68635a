namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SectionResult.IsSupportSection.
    /// </summary>
    internal static class CacheSlot123
    {
        internal static bool Invoke(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.IsSupportSection;
    }
}
