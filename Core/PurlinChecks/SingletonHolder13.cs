namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads WindZoneGeometry.HalfWidth.
    /// </summary>
    internal static class SingletonHolder13
    {
        internal static double GetValue(WindZoneGeometry geometry) => geometry.HalfWidth;
    }
}
