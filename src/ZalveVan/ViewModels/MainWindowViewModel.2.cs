/*
 * Mirrors an external tab service into a bindable list of tab view models and keeps the Prism
 * "MainRegion" showing the active page's view. The tab service calls back through the listener
 * methods when tabs are created, switched, closed or change page, and those methods rebuild or
 * update Tabs and add, activate or deactivate page views. User actions go the other way: selecting
 * an item activates its tab, the close command closes a tab, and dropped files are opened as
 * project items.
 */
using Licensing;
using ZalveVan.Views;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZalveVan.ViewModels
{
    internal sealed class MainWindowViewModel : BindableBase, Pelvilor.Common.Tabs.ITabServiceListener
    {
        private BindingList<TabPageViewModel> _Tabs = new BindingList<TabPageViewModel>();
        private TabPageViewModel _selectedItem;
        private readonly DelegateCommand<TabPageViewModel> _closeTabCommand;
        private readonly DelegateCommand<string[]> _dropCommand;
        private readonly IRegionManager _regionManager;
        private readonly Pelvilor.Common.Tabs.ITabService _tabService;
        private readonly Pelvilor.Common.IProjectController _projectController;
        private readonly Pelvilor.Common.IProjectItemDispatcherTabService _projectItemDispatcherTabService;
        /// <summary>
        /// Set while OnTabSwitched runs, so a nested call made while it assigns SelectedItem
        /// returns at once instead of re-entering.
        /// </summary>
        private bool _isSwitchingTabPage = false;
        /// <summary>
        /// Keys are tab pages and values their owning tab; a page present here has already had its
        /// view added to MainRegion.
        /// </summary>
        private readonly Dictionary<object, Pelvilor.Common.Tabs.ITab> _itemToTabMap = new Dictionary<object, Pelvilor.Common.Tabs.ITab>();

        public MainWindowViewModel(IRegionManager regionManager,
            Pelvilor.Common.Tabs.ITabService tabService, Pelvilor.Common.IProjectController projectController,
            Pelvilor.Common.IProjectItemDispatcherTabService projectItemDispatcherTabService)
        {
            _regionManager = regionManager;
            _tabService = tabService;
            _projectController = projectController;
            _projectItemDispatcherTabService = projectItemDispatcherTabService;

            _regionManager.RegisterViewWithRegion("MenuBarRegion", typeof(MenuBarView));

            _tabService.AddListener(this);


            _closeTabCommand = new DelegateCommand<TabPageViewModel>(CloseTabCommandExecute);
            _dropCommand = new DelegateCommand<string[]>(DropCommandExecute);
        }

        public BindingList<TabPageViewModel> Tabs
        {
            get => _Tabs;
            set
            {
                if (_Tabs == value)
                    return;

                SetProperty(ref _Tabs, value);
            }
        }

        public TabPageViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (_selectedItem == value)
                    return;

                // Activation only happens on a real change to a non-null item; assigning null just
                // clears the selection.
                if (SetProperty(ref _selectedItem, value) && value != null)
                {
                    value.Tab.Activate();
                }
            }
        }

        public DelegateCommand<TabPageViewModel> CloseTabCommand => _closeTabCommand;
        public DelegateCommand<string[]> DropCommand => _dropCommand;

        private void CloseTabCommandExecute(TabPageViewModel tab)
        {
            tab.Tab.Close();

            List<object> itemsToRemove = new List<object>();
            foreach (var pair in _itemToTabMap)
            {
                if ((object)pair.Value == tab)
                {
                    itemsToRemove.Add(pair.Key);
                }
            }
            foreach (var item in itemsToRemove)
            {
                _itemToTabMap.Remove(item);
            }
        }

        private void DropCommandExecute(string[] files)
        {
            foreach (var file in files)
            {
                // Each dropped path is opened by the project controller and the resulting item is
                // handed to the dispatcher to show in a tab.
                _projectItemDispatcherTabService.OpenProjectItem(_projectController.OpenProjectItem(file));
            }
        }

        public bool CanCloseAllTabs()
        {
            // Walks tabs newest first, skipping any whose current page shows the home view, and
            // stops at the first tab that refuses to close; tabs closed before that point stay
            // closed.
            foreach (var tab in _tabService.Tabs.Reverse())
            {
                if (tab.CurrentPage.View as HomeView != null)
                    continue;

                if (!tab.Close())
                    return false;
            }
            return true;
        }

        #region Integration with Pelvilor.Common.Tabs

        public void OnTabSwitched(Pelvilor.Common.Tabs.ITab oldTab, Pelvilor.Common.Tabs.ITab newTab)
        {
            if (_isSwitchingTabPage)
                return;
            _isSwitchingTabPage = true;
            // First throws if newTab has no view model, so OnNewTab must have run for it
            // beforehand.
            SelectedItem = Tabs.First(t => t.Tab == newTab);

            if (oldTab != null && oldTab.CurrentPage != null)
            {
                _regionManager.Regions["MainRegion"].Deactivate(oldTab.CurrentPage.View);
            }
            if (newTab.CurrentPage != null)
            {
                _regionManager.Regions["MainRegion"].Activate(newTab.CurrentPage.View);
            }
            _isSwitchingTabPage = false;
        }

        public void OnNewTab(Pelvilor.Common.Tabs.ITab tab)
        {
            // The whole list is rebuilt rather than appended to, so tabs of the same group end up
            // adjacent, with groups in order of first appearance.
            List<TabPageViewModel> tabs = Tabs.ToList();
            tabs.Add(new TabPageViewModel() { Tab = tab });

            // Group tabs by ITabGroup
            var groupedTabs = tabs.Select(t => t.Tab.Group).Distinct().ToList();
            var newTabs = new BindingList<TabPageViewModel>();
            var isFirst = false;
            foreach( var group in groupedTabs )
            {
                foreach (var tabItem in tabs)
                {
                    if (tabItem.Tab.Group == group)
                    {
                        // The first tab of every group except the first gets a close button; for
                        // groups A, A, B, B the flags are false, false, true, false.
                        tabItem.ShowCloseButton = isFirst;
                        newTabs.Add(tabItem);
                        isFirst = false;
                    }
                    
                }
                isFirst = true;
            }

            // Assigning a new list raises a property change so the view rebinds to the regrouped
            // tabs.
            Tabs = newTabs;
        }


        public void OnTabClosed(Pelvilor.Common.Tabs.ITab tab)
        {
            // Throws if the closed tab has no matching view model.
            var selectedItem = Tabs.First(t => t.Tab == tab);
            Tabs.Remove(selectedItem);
            return;
        }

        public void OnTabPageChanged(Pelvilor.Common.Tabs.ITab tab, Pelvilor.Common.Tabs.ITabPage oldPage)
        {
            // A page's view is added to the region only the first time it is seen, but it is
            // activated on every page change.
            if (!_itemToTabMap.ContainsKey(tab.CurrentPage))
            {
                _itemToTabMap[tab.CurrentPage] = tab;
                _regionManager.Regions["MainRegion"].Add(tab.CurrentPage.View);
            }

            _regionManager.Regions["MainRegion"].Activate(tab.CurrentPage.View);

            var tabViewModel = Tabs.First(t => t.Tab == tab);
            // Lets the tab's view model update its bound properties for the new page.
            tabViewModel.RefreshAll();
        }

        public void OnTabPageStatePropertyChanged(Pelvilor.Common.Tabs.ITab tab, string propertyName)
        {
            var tabViewModel = Tabs.First(t => t.Tab == tab);
            // The changed property name of the tab's page state is passed straight to the matching
            // tab view model.
            tabViewModel.HandleCommand(propertyName);
        }
        #endregion

    }
}
