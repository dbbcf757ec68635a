/*
 * Keeps the ordered list of open tabs and the active tab, and tells weakly held listeners when
 * tabs open, close or switch. NewTab and RemoveTab both update the tab's group, notify listeners,
 * send a group event to the group's tabs, and then change the active tab through SetActiveTab. A
 * close can be refused by the current page's view or by its data context. SendEvent forwards an
 * object to the active tab.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;

namespace Licensing
{
    internal sealed class DefaultTabService : Pelvilor.Common.Tabs.ITabService
    {
        private ITab activeTab;
        /// <summary>
        /// Listeners are held by weak references, so registering does not keep a listener alive;
        /// collected ones are dropped the next time NotifyListeners runs.
        /// </summary>
        private readonly List<WeakReference<ITabServiceListener>> listeners = new List<WeakReference<ITabServiceListener>>();
        private readonly List<ITab> tabs = new List<ITab>();

        public ITab ActiveTab
        {
            get
            {
                return activeTab;
            }
            private set
            {
                activeTab = value;
            }
        }

        public DefaultTabService()
        {
        }

        public IList<ITab> GetTabs()
        {
            lock (tabs)
                return ImmutableList.CreateRange(tabs);
        }

        public ITab NewTab(ITabGroup tabGroup, bool isPinned)
        {
            // With no group given, the tab gets a fresh group of its own.
            var group = tabGroup ?? new TabGroup();
            var tab = new TabHost(this, isPinned, group);
            lock (tabs)
            {
                tabs.Add(tab);
            }
            // Only a concrete TabGroup gets the tab added here; other ITabGroup implementations
            // are left as they are.
            TabGroup ownGroup = tab.TabGroup as TabGroup;
            if (ownGroup != null)
            {
                ownGroup.Add(tab);
            }
            Action<ITabServiceListener> notifyAdded = listener =>
            {
                listener.OnNewTab(tab);
            };
            NotifyListeners(notifyAdded);
            TabGroupEvent groupEvent = new TabGroupEvent(TabGroupEvent.Type.TabOpened, tabGroup, tab);
            // The new tab is skipped, so only tabs already in the group receive TabOpened.
            foreach (var otherTab in tab.TabGroup.Where(other => !ReferenceEquals(other, tab)))
            {
                otherTab.SendEvent(groupEvent);
            }
            SetActiveTab(tab);
            return tab;
        }

        public void RegisterListener(ITabServiceListener tabServiceListener)
        {
            lock (listeners)
                listeners.Add(new WeakReference<ITabServiceListener>(tabServiceListener));
        }

        internal bool RemoveTab(ITab tab)
        {
            lock (tabs)
            {
                int index = tabs.IndexOf(tab);
                // A tab this service does not list throws, while false is kept for a close the
                // page refused.
                if (index == -1)
                {
                    throw new InvalidOperationException("closeTab on item which is not listed by tab service.");
                }
                // The veto is checked before anything changes, so a refused close leaves the list
                // and the group untouched.
                if (!CanLeaveTab(tab))
                {
                    return false;
                }
                var group = tab.TabGroup as TabGroup;
                if (group != null)
                {
                    group.Remove(tab);
                }
                tabs.RemoveAt(index);
                Action<ITabServiceListener> notifyRemoved = listener =>
                {
                    listener.OnTabClosed(tab);
                };
                NotifyListeners(notifyRemoved);
                TabGroupEvent groupEvent = new TabGroupEvent(TabGroupEvent.Type.TabClosed, tab.TabGroup, tab);
                // The closed tab has already left a TabGroup, so this reaches only the remaining
                // members.
                foreach (var otherTab in tab.TabGroup)
                {
                    otherTab.SendEvent(groupEvent);
                }
                // Focus moves to the tab that slides into the freed index. Closing index 2 of
                // three tabs leaves a count of 2, so the index drops to 1. Closing the only tab
                // gives -1 and a null active tab. This runs even when the closed tab was not the
                // active one.
                int nextIndex = index;
                if (nextIndex == tabs.Count)
                {
                    nextIndex--;
                }
                SetActiveTab(nextIndex >= 0 ? tabs[nextIndex] : null);
            }
            return true;
        }

        internal void SetActiveTab(ITab tab)
        {
            // The old value is read first so listeners receive both the previous and the new tab,
            // even when they are the same.
            var previousTab = ActiveTab;
            ActiveTab = tab;
            Action<ITabServiceListener> notifyChanged = listener =>
            {
                listener.OnTabSwitched(previousTab, tab);
            };
            NotifyListeners(notifyChanged);
        }

        internal void NotifyListeners(Action<ITabServiceListener> notify)
        {
            // RemoveAll notifies each live listener and removes dead references in a single pass.
            // The callbacks run while the listeners lock is held.
            bool PruneAndNotify() =>
                listeners.RemoveAll(reference =>
                {
                    if (reference.TryGetTarget(out ITabServiceListener tabServiceListener))
                    {
                        notify(tabServiceListener);
                        return false;
                    }
                    return true;
                }) > 0;
            lock (listeners)
                PruneAndNotify();
        }

        /// <summary>
        /// The page's view is asked first, then the DataContext of a FrameworkElement view. A false
        /// from either one blocks leaving the tab.
        /// </summary>
        internal bool CanLeaveTab(ITab tab)
        {
            {
                var page = tab.CurrentPage;
                if (page != null)
                {
                    var navigationAware = page.View as Pelvilor.Common.Tabs.ITabNavigationAware;
                    if (navigationAware != null && !navigationAware.OnNavigatingAway())
                    {
                        return false;
                    }
                }
            }
            {
                var page = tab.CurrentPage;
                if (page != null)
                {
                    var element = page.View as FrameworkElement;
                    var navigationAware = element?.DataContext as Pelvilor.Common.Tabs.ITabNavigationAware;
                    if (navigationAware != null && !navigationAware.OnNavigatingAway())
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public bool SendEvent(object arg)
        {
            // Returns false when no tab is active; otherwise returns the active tab's own result.
            ITab active = ActiveTab;
            if (active == null)
            {
                return false;
            }
            return active.SendEvent(arg);
        }

        public ITabGroup CreateTabGroup() => new TabGroup();
    }
}
