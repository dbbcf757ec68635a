using Pelvilor.CalcController.Checks;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: reads SameSpanResultsSleevedButt.Reactions.
    /// </summary>
    internal static class StaticSelfHolder124
    {
        internal static LoadCasesModelReaction3D Apply(SameSpanResultsSleevedButt results) => results.Reactions;
    }
}
