namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets SimpleConnectionResult.RCStrengthCommonUI.
    /// </summary>
    internal static class CacheSlot124
    {
        internal static void Set(SimpleConnectionResult result, double value) => result.RCStrengthCommonUI = value;
    }
}
