namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: end reactions of a point force on a bay (UniversalModuleController.GetReactionForImpulse).
    /// </summary>
    internal static class SingletonHolder1292
    {
        internal static (double, double) DivideMemberEndForceIntoComponents(double pr, double pos, double bayLength) => UniversalModuleController.GetReactionForImpulse(pr, pos, bayLength);
    }
}
