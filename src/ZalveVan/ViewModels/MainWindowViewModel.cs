/*
 * Mirrors the tab service's tabs as a bindable TabData list for the tab strip, and shows each
 * tab's current page view in the "ContentRegion" Prism region. The constructor registers this
 * instance as the tab service's listener. OnNewTab must have run for a tab before its other
 * callbacks, since they look up its TabData with First and throw otherwise. Selection flows both
 * ways: setting SelectedItem activates a tab, and OnTabSwitched sets SelectedItem, with a flag
 * preventing re-entry. _tabViews records which page instances have already been added to the
 * region.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using ZalveVan.Views;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using Pelvilor.Common.Tabs;
using Pelvilor.Common;
using ZalveVan.Tabs;
using Application = System.Windows.Application;

namespace ZalveVan.ViewModels
{
    internal class MainWindowViewModel : BindableBase, ITabServiceListener
    {
        private ITabService _tabService;
        private readonly IProjectController _projectController;
        private readonly IProjectItemDispatcherTabService _projectItemDispatcherTabService;
        private readonly IRegionManager _regionManager;
        private BindingList<TabData> _tabs = new BindingList<TabData>();
        /// <summary>
        /// Keyed by the ITabPage instance (tab.CurrentPage) with the owning tab as value;
        /// OnCloseTab removes every entry for a closed tab.
        /// </summary>
        private readonly Dictionary<object, ITab> _tabViews = new Dictionary<object, ITab>();

        public BindingList<TabData> Tabs
        {
            get => _tabs;
            set
            {
                if (Equals(_tabs, value))
                {
                    return;
                }

                // Replacing the instance raises PropertyChanged so the view rebinds; OnNewTab
                // depends on this because it builds a whole new list.
                SetProperty(ref _tabs, value);
            }
        }

        private TabData _selectedItem;
        public TabData SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                {
                    return;
                }

                if (SetProperty(ref _selectedItem, value))
                {
                    // A null selection activates nothing.
                    value?.Tab.Activate();
                }
            }
        }

        public DelegateCommand<TabData> CloseTabCommand { get; }

        public DelegateCommand<string[]> DropCommand { get; }

        public MainWindowViewModel(IRegionManager regionManager, 
            ITabService tabService,
            IProjectController projectController,
            IProjectItemDispatcherTabService projectItemDispatcherTabService)
        {
            _regionManager = regionManager;
            _tabService = tabService;
            _projectController = projectController;
            _projectItemDispatcherTabService = projectItemDispatcherTabService;

            _regionManager.RegisterViewWithRegion("MenuBarRegion", typeof(MenuBarView));
            // Registered after every field is assigned, because the callbacks use them.
            _tabService.RegisterListener(this);

            CloseTabCommand = new DelegateCommand<TabData>(OnCloseTab);
            DropCommand = new DelegateCommand<string[]>(OnDrop);
        }

        private void OnCloseTab(TabData tab)
        {
            // Close can refuse, in which case nothing is removed. Keys are gathered first because
            // removing from a Dictionary while enumerating it throws.
            if (!tab.Tab.Close())
            {
                return;
            }

            List<object> keys = new List<object>();
            foreach ((object key, ITab value) in _tabViews)
            {
                if (value == tab.Tab)
                {
                    keys.Add(key);
                }
            }

            foreach (object key in keys)
            {
                _tabViews.Remove(key);
            }
        }


        private void OnDrop(string[] fileNames)
        {
            foreach (string fileName in fileNames)
            {
                // Each dropped path is opened separately, in the order received.
                _projectItemDispatcherTabService.Open(_projectController.OpenItem(fileName));
            }
        }

        public bool OnWindowClosing()
        {
            // Closes tabs in reverse order and skips tabs showing HomeView. The first refusal
            // returns false, and tabs already closed stay closed.
            var tabs = _tabService.GetTabs().AsEnumerable().Reverse().ToList();

            foreach (ITab tab in tabs)
            {
                if (!(tab.CurrentPage.View is HomeView))
                {
                    if (!tab.Close())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #region ITabServiceListener

        private bool _switchingTabs;

        public void OnTabSwitched(ITab oldTab, ITab newTab)
        {
            // Stops recursion if assigning SelectedItem below activates a tab that triggers this
            // callback again.
            if (_switchingTabs)
            {
                return;
            }

            _switchingTabs = true;

            // First throws if newTab has no entry, so OnNewTab must have run for it. newTab is null
            // once the last tab has closed.
            SelectedItem = newTab == null ? null : Tabs.First(x => x.Tab == newTab);

            // The old view is deactivated before the new one is activated in the region.
            if (oldTab?.CurrentPage != null)
            {
                _regionManager.Regions["ContentRegion"].Deactivate(oldTab.CurrentPage.View);
            }

            if (newTab?.CurrentPage != null)
            {
                _regionManager.Regions["ContentRegion"].Activate(newTab.CurrentPage.View);
            }

            _switchingTabs = false;
        }

        public void OnNewTab(ITab tab)
        {
            // Appends the tab and regroups so that tabs of one group sit together, with groups
            // ordered by first appearance. The first tab of each group except the first is
            // flagged. Example: [A1, B1, A2] becomes [A1, A2, B1], with only B1 flagged.
            List<TabData> l = new List<TabData>(Tabs);

            l.Add(new TabData() {Tab = tab});

            List<ITabGroup> groups = l.Select(x => x.Tab.TabGroup).Distinct().ToList();

            BindingList<TabData> newTabs = new BindingList<TabData>();
            bool isFirstInAGroup = false;

            foreach (ITabGroup tabGroup in groups)
            {
                foreach (TabData tabData in l.Where(tabData => tabData.Tab.TabGroup == tabGroup))
                {
                    tabData.IsFirstInAGroup = isFirstInAGroup;
                    newTabs.Add(tabData);
                    isFirstInAGroup = false;
                }
                isFirstInAGroup = true;
            }

            Tabs = newTabs;
        }

        public void OnTabClosed(ITab tab)
        {
            // Throws if the tab was never added through OnNewTab.
            var itemToRemove = Tabs.First(x => x.Tab == tab);
            Tabs.Remove(itemToRemove);
        }

        public void OnTabPageChanged(ITab tab, ITabPage oldPage)
        {
            // Each page instance is added to the region once; later switches only activate it.
            if (!_tabViews.ContainsKey(tab.CurrentPage))
            {
                _tabViews.Add(tab.CurrentPage, tab);
                _regionManager.Regions["ContentRegion"].Add(tab.CurrentPage.View);
            }

            _regionManager.Regions["ContentRegion"].Activate(tab.CurrentPage.View);

            // Lets the tab strip entry refresh its displayed state for the new page.
            Tabs.First(x => x.Tab == tab).RefreshState();
        }

        public void OnTabPageStatePropertyChanged(ITab tab, string propertyName)
        {
            // Passes the changed property name to the matching strip entry.
            Tabs.First(x => x.Tab == tab).OnStateUpdated(propertyName);
        }

        #endregion
    }
}
