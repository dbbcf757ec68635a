namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The key of a parameter of a property's state (its visibility, ...).
    /// </summary>
    public sealed record PropertyParameter(string Name)
    {
        public static PropertyParameter Visibility { get; } = new PropertyParameter(nameof(Visibility));
    }
}
