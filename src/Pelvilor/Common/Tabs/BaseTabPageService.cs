/*
 * Base for services that open project items as tab pages. Derived classes supply the home view
 * type, tab titles and Open. New wraps a control in a ModuleTabPage with a country code and the
 * derived title.
 */
using System;
using System.Windows;
using Pelvilor.DataModel;
using Unity;

namespace Pelvilor.Common.Tabs
{
    public abstract class BaseTabPageService : IProjectItemTabService
    {
        protected IUnityContainer Container { get; }
        protected ITabService TabService { get; }

        protected abstract Type HomeViewType { get; }

        public abstract ITabPage Open(IProjectItem projectItem);

        protected abstract string GetTitle(IControl view);

        public BaseTabPageService(IUnityContainer container, ITabService tabService)
        {
            Container = container;
            TabService = tabService;
        }

        public ITabPage New(IControl view, CountryCode countryCode)
        {
            return new ModuleTabPage(view, countryCode, GetTitle(view));
        }

        public ITab GetOrCreateHomeTab()
        {
            // Reuses a tab that already shows a page of HomeViewType. Otherwise it opens a new tab
            // and fills it with a home view resolved from the Unity container.
            var homeTab = TabService.GetTabWithAPage(HomeViewType);
            if (homeTab == null)
            {
                homeTab = TabService.NewTab(null, false);
                homeTab.ChangePage(new DefaultTabPage(Container.Resolve(HomeViewType)));
            }

            return homeTab;
        }

    }
}
