/*
 * Keeps one tab's page history and passes page and state changes on to the owning
 * DefaultTabService. ChangePage and GoBack both ask the service whether the tab may be left. They
 * then move the PropertyChanged subscription from the old page's State to the new one and notify
 * listeners with the old page. The history list and _currentPageIndex form a back stack, with the
 * index on the entry shown as CurrentPage once a page has been set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Pelvilor.Common.Tabs;

namespace Licensing
{
    sealed class TabHost : ITab
    {
        public TabHost(DefaultTabService creator, bool isPinned, ITabGroup tabGroup)
        {
            _creator = creator;
            _isPinned = isPinned;
            _tabGroup = tabGroup;
        }

        public ITabPage CurrentPage
        {
            get => _currentPage;
            private set => _currentPage = value;
        }

        public bool IsPinned
        {
            get => _isPinned;
            set => _isPinned = value;
        }

        /// <summary>
        /// Index 0 is the first page shown, so going back needs an earlier entry; -1, before any
        /// page, is also refused.
        /// </summary>
        public bool CanGoBack => _currentPageIndex > 0;

        public ITabGroup TabGroup => _tabGroup;

        public bool Close()
        {
            // Detaches from the current page's state only when the service reports the tab
            // removed, so a refused close keeps forwarding notifications.
            bool wasClosed = _creator.RemoveTab(this);
            if (wasClosed)
            {
                if (CurrentPage != null)
                {
                    CurrentPage.State.PropertyChanged -= this.CurrentPage_PropertyChanged;
                }
            }

            return wasClosed;
        }

        public void Activate()
        {
            _creator.SetActiveTab(this);
        }

        /// <summary>
        /// The method changes the current page to tabPage.
        /// </summary>
        /// <param name="tabPage">New page of the tab</param>
        /// <returns>True if the page was changed. If it is failed false will be returned.</returns>
        public bool ChangePage(ITabPage tabPage)
        {
            // A veto from the service leaves page, history and subscriptions untouched; tabPage
            // must not be null because its State is used right away.
            if (!_creator.CanLeaveTab(this))
                return false;

            tabPage.State.PropertyChanged += this.CurrentPage_PropertyChanged;
            var oldCurrentPage = CurrentPage;
            if (oldCurrentPage != null) oldCurrentPage.State.PropertyChanged -= this.CurrentPage_PropertyChanged;
            this.CurrentPage = tabPage;
            _creator.NotifyListeners(l => l.OnTabPageChanged(this, oldCurrentPage));
            // Drops forward entries past the current index before appending, e.g. history [A,B,C]
            // at index 1 becomes [A,B], then [A,B,D] at index 2.
            if (this._history.Count > _currentPageIndex + 1)
                this._history.RemoveRange(_currentPageIndex + 1, this._history.Count - _currentPageIndex - 1);
            this._history.Add(tabPage);
            _currentPageIndex++;
            return true;
        }

        public bool GoBack()
        {
            if (!CanGoBack)
                return false;
            if (!_creator.CanLeaveTab(this))
                return false;
            
            // The index moves first so the page is read from the earlier slot; the page that was
            // current stays in the list after it.
            _currentPageIndex--;
            var oldCurrentPage = this.CurrentPage; 
            if (oldCurrentPage != null) oldCurrentPage.State.PropertyChanged -= this.CurrentPage_PropertyChanged;
            this.CurrentPage = _history[_currentPageIndex];
            if (this.CurrentPage != null) this.CurrentPage.State.PropertyChanged += this.CurrentPage_PropertyChanged;
            _creator.NotifyListeners(l => l.OnTabPageChanged(this, oldCurrentPage));

            return true;
        }

        public bool SendEvent(object arg)
        {
            var currentPage = this.CurrentPage;
            if (currentPage == null)
                return false;
            else 
                return currentPage.SendEvent(arg);
        }

        private void CurrentPage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays each property change of the current page's state to listeners, with this tab
            // and the property name.
            _creator.NotifyListeners(l => l.OnTabPageStatePropertyChanged(this, e.PropertyName));
        }

        #region Fields

        ITabPage _currentPage;
        bool _isPinned;
        readonly DefaultTabService _creator;
        readonly List<ITabPage> _history = new List<ITabPage>();
        readonly ITabGroup _tabGroup;
        /// <summary>
        /// -1 means no page yet; the first ChangePage moves it to 0.
        /// </summary>
        int _currentPageIndex = -1;

        #endregion
    }
}
