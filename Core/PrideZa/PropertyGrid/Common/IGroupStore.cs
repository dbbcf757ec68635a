namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A group's state as the grid's state changes, and what the user does with it.
    /// </summary>
    public interface IGroupStore
    {
        GroupState State { get; }

        IGroupActions Actions { get; }
    }
}
