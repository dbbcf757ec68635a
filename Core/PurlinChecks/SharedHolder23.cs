namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SectionResult.Profile.
    /// </summary>
    internal static class SharedHolder23
    {
        internal static string Invoke(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.Profile;
    }
}
