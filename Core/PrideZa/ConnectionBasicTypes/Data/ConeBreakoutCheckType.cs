namespace PrideZa.ConnectionBasicTypes.Data
{
    /// <summary>
    /// How the concrete cone breakout of an anchor group is checked.
    /// </summary>
    public enum ConeBreakoutCheckType
    {
        NoCheck,
        Lesser,
        Biggest,
        Gaps,
        Tension,
        Shear,
        Physical,
        Combination
    }
}
