namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// What the user does with a group.
    /// </summary>
    public interface IGroupActions
    {
        void SetCollapsed(bool isCollapsed);
    }
}
