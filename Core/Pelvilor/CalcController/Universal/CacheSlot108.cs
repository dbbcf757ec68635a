namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets SimpleConnectionResult.UseTCAngleReverse.
    /// </summary>
    internal static class CacheSlot108
    {
        internal static void Set(SimpleConnectionResult result, bool value) => result.UseTCAngleReverse = value;
    }
}
