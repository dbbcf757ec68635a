/*
 * Owns the ordered list of open tabs, the active tab and weakly held listeners. Tabs call back
 * into it to close, activate, check whether leaving their page is allowed and notify listeners.
 * Adding or closing a tab sends a TabGroupEvent to the group's other members and then activates a
 * tab, so listeners see the change before the switch.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;

namespace ZalveVan.Tabs;

internal class TabService : ITabService
{
	/// <summary>
	/// Weak references, so registering does not keep a listener alive; dead entries are pruned in
	/// NotifyListeners.
	/// </summary>
	private readonly List<WeakReference<ITabServiceListener>> _tabListeners = new List<System.WeakReference<ITabServiceListener>>();
	private readonly List<ITab> _tabs = new List<ITab>();

	public ITab ActiveTab { get; private set; }

	public IList<ITab> GetTabs()
	{
		lock (_tabs)
		{
			// Returns a snapshot, so callers can iterate while tabs change.
			return _tabs.ToImmutableList();
		}
	}

	public ITab NewTab(ITabGroup tabGroup, bool isPinned)
	{
		Tab tab = new Tab(this, isPinned, tabGroup ?? new TabGroup());
		lock (_tabs)
		{
			_tabs.Add(tab);
		}
		(tab.TabGroup as TabGroup)?.Add(tab);
		NotifyListeners(delegate (ITabServiceListener x)
		{
			x.OnNewTab(tab);
		});
		TabGroupEvent tabGroupEvent = new TabGroupEvent(TabGroupEvent.Type.Add, tabGroup, tab);
		foreach (ITab item in tab.TabGroup.Where((ITab x) => x != tab))
		{
			item.SendEvent(tabGroupEvent);
		}
		ActivateTab(tab);
		return tab;
	}

	public void RegisterListener(ITabServiceListener tabServiceListener)
	{
		lock (_tabListeners)
		{
			_tabListeners.Add(new WeakReference<ITabServiceListener>(tabServiceListener));
		}
	}

	internal bool CloseTab(ITab tab)
	{
		lock (_tabs)
		{
			// An unknown tab throws before its page is asked about leaving.
			int index = _tabs.IndexOf(tab);
			if (index == -1)
			{
				throw new ArgumentException("Attempting to close a non-existant tab.");
			}
			if (!CheckNavigatingAway(tab))
			{
				return false;
			}
			(tab.TabGroup as TabGroup)?.Remove(tab);
			_tabs.RemoveAt(index);
			NotifyListeners(delegate (ITabServiceListener x)
			{
				x.OnTabClosed(tab);
			});
			TabGroupEvent tabGroupEvent = new TabGroupEvent(TabGroupEvent.Type.Remove, tab.TabGroup, tab);
			foreach (ITab item in tab.TabGroup)
			{
				item.SendEvent(tabGroupEvent);
			}
			// Activates the tab now at the closed index, or the one before it if the last was
			// closed: closing C in [A,B,C] activates B. Closing the only tab sets ActiveTab to
			// null without notifying.
			int tabToActivate = index;
			if (tabToActivate == _tabs.Count)
			{
				tabToActivate--;
			}
			if (tabToActivate >= 0)
			{
				ActivateTab(_tabs[tabToActivate]);
			}
			else
			{
				ActiveTab = null;
			}
			return true;
		}
	}

	internal void ActivateTab(ITab tab)
	{
		ITab oldTab = ActiveTab;
		ActiveTab = tab;
		NotifyListeners(delegate (ITabServiceListener x)
		{
			x.OnTabSwitched(oldTab, tab);
		});
	}

	internal void NotifyListeners(Action<ITabServiceListener> notification)
	{
		lock (_tabListeners)
		{
			// One pass removes collected listeners and calls each live one, all under the lock.
			_tabListeners.RemoveAll(delegate (WeakReference<ITabServiceListener> x)
			{
				if (!x.TryGetTarget(out var target))
				{
					return true;
				}
				notification.Invoke(target);
				return false;
			});
		}
	}

	internal bool CheckNavigatingAway(ITab tab)
	{
		// The view is asked first, then its data context; either returning false vetoes, and a tab
		// with no page may always leave.
		if (tab.CurrentPage?.View is ITabNavigationAware tabNavigationAwareElement && !tabNavigationAwareElement.OnNavigatingAway())
		{
			return false;
		}
		if ((tab.CurrentPage?.View as System.Windows.FrameworkElement)?.DataContext is ITabNavigationAware tabNavigationAwareDataContext && !tabNavigationAwareDataContext.OnNavigatingAway())
		{
			return false;
		}
		return true;
	}

	public bool SendEvent(object arg)
	{
		return ActiveTab?.SendEvent(arg) ?? false;
	}

	public ITabGroup NewTabGroup()
	{
		return new TabGroup();
	}
}
