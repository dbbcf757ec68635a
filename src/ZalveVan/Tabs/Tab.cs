/*
 * Models one tab: its current page, a linear back history and a pinned flag, with closing,
 * activation, leave checks and listener notification handed to the owning TabService. Each
 * navigation first asks the service whether the current view lets it leave. It then moves the
 * state-change subscription to the new page and tells listeners which page was replaced.
 */
using System.Collections.Generic;
using Pelvilor.Common.Tabs;

namespace ZalveVan.Tabs;

internal class Tab : ITab
{
	private readonly TabService _tabService;
	/// <summary>
	/// Pages visited in order; _historyIndex points at the current one and is -1 until the first
	/// ChangePage.
	/// </summary>
	private List<ITabPage> _navigationHistory = new List<ITabPage>();
	private int _historyIndex = -1;

	public ITabPage CurrentPage { get; private set; }

	public bool IsPinned { get; set; }

	public bool CanGoBack => _historyIndex > 0;

	public ITabGroup TabGroup { get; }

	public Tab(TabService tabService, bool isPinned, ITabGroup tabGroup)
	{
		_tabService = tabService;
		IsPinned = isPinned;
		TabGroup = tabGroup;
	}

	public bool Close()
	{
		bool tabClosed = _tabService.CloseTab(this);
		if (tabClosed && CurrentPage != null)
		{
			CurrentPage.State.PropertyChanged -= OnTabPageStatePropertyChanged;
		}
		return tabClosed;
	}

	public void Activate()
	{
		_tabService.ActivateTab(this);
	}

	public bool ChangePage(ITabPage tabPage)
	{
		// A veto from the current view or its data context leaves the page and the history
		// untouched.
		if (!_tabService.CheckNavigatingAway(this))
		{
			return false;
		}
		tabPage.State.PropertyChanged += OnTabPageStatePropertyChanged;
		ITabPage oldPage = CurrentPage;
		if (oldPage != null)
		{
			oldPage.State.PropertyChanged -= OnTabPageStatePropertyChanged;
		}
		CurrentPage = tabPage;
		_tabService.NotifyListeners(delegate (ITabServiceListener x)
		{
			x.OnTabPageChanged(this, oldPage);
		});
		// Navigating after going back drops the forward entries: with history [A,B,C] at index 0,
		// ChangePage(D) removes B and C, then appends D at index 1.
		if (_navigationHistory.Count > _historyIndex + 1)
		{
			_navigationHistory.RemoveRange(_historyIndex + 1, _navigationHistory.Count - _historyIndex - 1);
		}
		_navigationHistory.Add(tabPage);
		_historyIndex++;
		return true;
	}

	public bool GoBack()
	{
		if (!CanGoBack)
		{
			return false;
		}
		if (!_tabService.CheckNavigatingAway(this))
		{
			return false;
		}
		_historyIndex--;
		ITabPage oldPage = CurrentPage;
		CurrentPage = _navigationHistory[_historyIndex];
		CurrentPage.State.PropertyChanged += OnTabPageStatePropertyChanged;
		oldPage.State.PropertyChanged -= OnTabPageStatePropertyChanged;
		_tabService.NotifyListeners(delegate (ITabServiceListener x)
		{
			x.OnTabPageChanged(this, oldPage);
		});
		return true;
	}

	public bool SendEvent(object arg)
	{
		return CurrentPage?.SendEvent(arg) ?? false;
	}

	private void OnTabPageStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		_tabService.NotifyListeners(delegate (ITabServiceListener x)
		{
			x.OnTabPageStatePropertyChanged(this, e.PropertyName);
		});
	}
}
