namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A group of properties in the grid, inside its parent group (none for a top group).
    /// </summary>
    public sealed record Group(string Id, Group Parent = null)
    {
        /// <summary>
        /// The group of the properties that name none.
        /// </summary>
        public static Group NoGroup { get; } = new Group(string.Empty);
    }
}
