namespace PrideZa.PropertyGrid.DataFeeds
{
    /// <summary>
    /// The name of a list of values that the grid offers for properties (a combo box's items).
    /// </summary>
    public sealed record DataFeed(string Name);
}
