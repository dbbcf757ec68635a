namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: sets SimpleConnectionResult.UseTCAngle.
    /// </summary>
    internal static class CacheSlot56
    {
        internal static void Set(SimpleConnectionResult result, bool value) => result.UseTCAngle = value;
    }
}
