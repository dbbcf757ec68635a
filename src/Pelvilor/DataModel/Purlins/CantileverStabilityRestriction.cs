/*
 * Cantilever restraint options numbered from 0, with NotRestrained as the default.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum CantileverStabilityRestriction
    {
        NotRestrained,    ProfileU,   Profile2L,   Profile1L,
        Flexible,
        CantileverRestrainedPurlin,
        WithSandwichPanelFixed,
        SandwichPanelAdjacent
    }
}
