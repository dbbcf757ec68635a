namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The user collapsed or expanded a group.
    /// </summary>
    public sealed record GroupCollapsedChangedAction(Group Group, bool IsCollapsed);
}
