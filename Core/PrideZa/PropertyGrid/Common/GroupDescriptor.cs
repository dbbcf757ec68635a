namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// How the grid shows a group: its title.
    /// </summary>
    public sealed record GroupDescriptor(string InitialMetainfo);
}
