namespace Pelvilor.Common.Tabs
{
    /// <summary>
    /// Implement this interface to be notified of tab events.
    /// </summary>
    public interface ITabServiceListener
    {
        /// <summary>
        /// Called when a tab switches (tab is activated), providing the old and the new tab.
        /// The newTab is null if all tabs were closed.
        /// </summary>
        void OnTabSwitched(ITab oldTab, ITab newTab);

        /// <summary>
        /// Called this new tab is created and added to a group. Called only once per each tab,
        /// when adding to a group, not activating. CurrentPage will always be null.
        /// </summary>
        /// <param name="tab"></param>
        void OnNewTab(ITab tab);

        /// <summary>
        /// Called when a tab is closed.
        /// </summary>
        void OnTabClosed(ITab tab);

        /// <summary>
        /// Called when a tab page has changed.
        /// </summary>
        void OnTabPageChanged(ITab tab, ITabPage oldPage);

        /// <summary>
        /// Called when a tab state property has changed.
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="propertyName"></param>
        void OnTabPageStatePropertyChanged(ITab tab, string propertyName);
    }
}
