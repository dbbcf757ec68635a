namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The objects changed outside the grid: read them again.
    /// </summary>
    public sealed record RefreshAction(RefreshMode RefreshMode);
}
