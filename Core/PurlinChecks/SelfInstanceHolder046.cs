namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads SameSpanFemResultsService.SectionResult.Values.
    /// </summary>
    internal static class SelfInstanceHolder046
    {
        internal static float[] Invoke(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.Values;
        internal static float[] c4b4a9b57e2cf43911d0d352e2916ab93(Pelvilor.CalcController.Purlins.SameSpanFemResultsService.SectionResult result) => result.Values;
    }
}
