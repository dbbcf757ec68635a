using Pelvilor.DataModel.Universal;

namespace Pelvilor.CalcController.Universal
{
    /// <summary>
    /// Call proxy: the force a member's end reactions put on the member it rests on
    /// (UniversalModuleController.GetReactionInCrossPoint).
    /// </summary>
    internal static class InstanceHolder61
    {
        internal static double DivideMemberEndForceIntoComponents(MemberData mb, MemberData mb2, double rz1, double rz2) => UniversalModuleController.GetReactionInCrossPoint(mb, mb2, rz1, rz2);
    }
}
