using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: sets SameSpanResultsSleevedButt.System.
    /// </summary>
    internal static class SharedHolder39
    {
        internal static void Apply(SameSpanResultsSleevedButt results, TalvedexSystem value) => results.System = value;
    }
}
