namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A group's title, whether it is collapsed, and its id for UI automation.
    /// </summary>
    public sealed class GroupState
    {
        public GroupState(string metainfo, bool isCollapsed, string automationId)
        {
            Metainfo = metainfo;
            IsCollapsed = isCollapsed;
            AutomationId = automationId;
        }

        public string Metainfo { get; }

        public bool IsCollapsed { get; }

        public string AutomationId { get; }

        public GroupState WithCollapsed(bool isCollapsed) => new GroupState(Metainfo, isCollapsed, AutomationId);
    }
}
