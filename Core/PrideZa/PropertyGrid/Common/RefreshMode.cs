namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// How much of the state a refresh reads again: nothing, the values, or the properties too.
    /// </summary>
    public enum RefreshMode
    {
        No,
        Data,
        Full
    }
}
