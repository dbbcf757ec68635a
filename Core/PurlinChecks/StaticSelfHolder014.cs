namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads WindZoneGeometry.HeightAtWall.
    /// </summary>
    internal static class StaticSelfHolder014
    {
        internal static double GetValue(WindZoneGeometry geometry) => geometry.HeightAtWall;
    }
}
