namespace Pelvilor.DataModel.Universal
{
    public enum FlangeType
    {
        /// <summary>
        /// OneSide is 0 and is the default value.
        /// </summary>
        OneSide, BothSide, None,
        StandardFlange = OneSide,
        NarrowFlange = None,
        ThickFlange = BothSide,
        UnbracedFromTop,
        FreeFlangeMin,
        FreeFlangeMax,
        ContinuousRestrained
    }
}
