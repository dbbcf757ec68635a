namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A property that the grid shows, by its name.
    /// </summary>
    public sealed record Property(string Name)
    {
        public override string ToString() => Name;
    }
}
