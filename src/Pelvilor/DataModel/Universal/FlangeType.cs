/*
 * Flange options 0 to 6; the last three names are aliases for OneSide, None and BothSide.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum FlangeType
    {
        OneSide, BothSide, None,
        UnbracedFromTop,
        FreeFlangeMin,
        FreeFlangeMax,
        ContinuousRestrained,
        StandardFlange = OneSide,
        NarrowFlange = None,
        ThickFlange = BothSide
    }
}
