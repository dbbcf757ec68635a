namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: reads WindZoneGeometry.MinEdgeDistance (the edge strip).
    /// </summary>
    internal static class SingletonHolder28
    {
        internal static double GetValue(WindZoneGeometry geometry) => geometry.MinEdgeDistance;
    }
}
