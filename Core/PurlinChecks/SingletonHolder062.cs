namespace PurlinChecks
{
    /// <summary>
    /// Call proxy: sets CheckParameters.CheckedConditions.
    /// </summary>
    internal static class SingletonHolder062
    {
        internal static void Assign(ProfileCheckCalculator3.CheckParameters target, Pelvilor.DataModel.CheckedCond value) => target.CheckedConditions = value;
        internal static void Invoke(ProfileCheckCalculator3.CheckParameters target, Pelvilor.DataModel.CheckedCond value) => target.CheckedConditions = value;
        internal static void Set(ProfileCheckCalculator3.CheckParameters target, Pelvilor.DataModel.CheckedCond value) => target.CheckedConditions = value;
    }
}
