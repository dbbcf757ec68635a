using Pelvilor.DataModel;

namespace Pelvilor.CalcController.Purlins
{
    /// <summary>
    /// Call proxy: sets SameSpanResultsSleevedButt.CountryCode.
    /// </summary>
    internal static class InstanceHolder0762
    {
        internal static void Apply(SameSpanResultsSleevedButt results, CountryCode value) => results.CountryCode = value;
    }
}
