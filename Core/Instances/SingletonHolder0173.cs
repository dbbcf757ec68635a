namespace Instances
{
    /// <summary>
    /// Call proxy: reads PurlinCheckSummary.Check, the overall figure.
    /// </summary>
    internal static class SingletonHolder0173
    {
        internal static double c949c1f9717b25ab294829b24496140f0(PurlinCheckSummary summary) => summary.Check;
    }
}
