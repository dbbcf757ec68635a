/*
 * Base for home tab pages. On creation it stores the tab page context, gives it the subclass's
 * title and the current country code, then calls the OnHomeTabPageCreated hook. CountryCode
 * mirrors the application settings and is raised again on the UI thread whenever a
 * CountryCodeChangedEvent is published. OpenSubmodule opens a new tab in the active tab's group
 * and shows the given page there.
 */
using System;
using System.Linq;
using Prism.Events;
using Prism.Mvvm;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;

namespace Pelvilor.Common
{
    public abstract class AbstractHomeViewModel : BindableBase, ITabPageViewModel, ITabEventHandler
    {
        protected abstract string Title { get; }

        protected ITabService TabService { get; }

        protected IApplicationSettings ApplicationSettings { get; }

        public AbstractHomeViewModel(ITabService tabService, IApplicationSettings applicationSettings, IEventAggregator eventAggregator)
        {
            TabService = tabService;
            ApplicationSettings = applicationSettings;
            eventAggregator.GetEvent<CountryCodeChangedEvent>().Subscribe(() => 
                RaisePropertyChanged(nameof(CountryCode)), Prism.Events.ThreadOption.UIThread);
        }
        private ITabPageContext _tabPageContext;

        public CountryCode? CountryCode => ApplicationSettings?.CountryCode;


        protected void OpenSubmodule(ITabPage tabPage)
        {
            TabService.NewTab(TabService.ActiveTab.TabGroup).ChangePage(tabPage);
        }

        #region ITabPageViewModel implementation

        public void OnTabPageCreated(ITabPageContext ctx)
        {
            _tabPageContext = ctx;
            ctx.Title = this.Title;
            ctx.CountryCode = ApplicationSettings.CountryCode;
            OnHomeTabPageCreated(ctx);
        }

        /// <summary>
        /// Hook for subclasses. It runs last in OnTabPageCreated, after the title and country code
        /// are already on the context.
        /// </summary>
        protected virtual void OnHomeTabPageCreated(ITabPageContext ctx)
        {
        }

        #region ITabEventHandler implementation

        public void OnEvent(object arg)
        {
            if (arg is TabGroupEvent tabGroupEvent)
            {
                // The home page can be closed only while it is the only tab in its group. The
                // context is stored in OnTabPageCreated, so that call has to come before any tab
                // group event arrives here.
                _tabPageContext.CanClose = tabGroupEvent.TabGroup.Count() == 1;
            }
        }

        #endregion

        #endregion
    }
}
