namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads WindZoneGeometry.HalfSpanA (half the building length).
    /// </summary>
    internal static class SentinelHolder109
    {
        internal static double GetValue(WindZoneGeometry geometry) => geometry.HalfSpanA;
    }
}
