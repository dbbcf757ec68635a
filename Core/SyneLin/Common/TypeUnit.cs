namespace SyneLin.Common
{
    /// <summary>
    /// The kind of quantity a library item's value is, by which it is shown in the user's units.
    /// </summary>
    public enum TypeUnit
    {
        Unknown,
        None,
        Default,
        Length,
        Thickness,
        Angle,
        Force,
        Percentage,
        Temperature,
        Number,
        Other,
    }
}
