/*
 * Creates and opens side rails tab pages by choosing a Member or Wall view and building the tab
 * from that view plus a country code. A saved item is opened by picking the view from the item's
 * type, creating the tab, and then letting the view model load the item. The constructor also
 * subscribes to online module link events, so that a wall page can be opened from a link raised
 * elsewhere.
 */
using System;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails.Services.Report;
using Pelvilor.SideRails.Views;
using Prism.Events;
using Unity;

namespace Pelvilor.SideRails.Services
{
    internal class SideRailsTabPageService : BaseTabPageService, ISideRailsTabPageService
    {
        protected override Type HomeViewType => typeof(SideRailsHomeView);

        public SideRailsTabPageService(IUnityContainer container, IEventAggregator eventAggregator, ITabService tabService)
            : base(container, tabService)
        {
            eventAggregator.GetEvent<OnlineModuleLinkEvent>().Subscribe(OnOnlineModuleLinkEvent);
        }

        /// <summary>
        /// Resolves the view for the module and hands it, with the country code, to the base New
        /// overload.
        /// </summary>
        public ITabPage New(Modules module, CountryCode countryCode)
        {
            IControl controlContent = GetViewByModule(module);

            return New(controlContent, countryCode);
        }

        public override ITabPage Open(IProjectItem projectItem)
        {
            SideRailsData2 sideRailsData;
            IControl controlContent;

            if (projectItem is SideRailsProjectItem sideRailsProjectItem)
            {
                // A plain side rails item carries its SideRailsData2 as Data and names its own
                // module.
                sideRailsData = (SideRailsData2) projectItem.Data;
                controlContent = GetViewByModule(sideRailsProjectItem.Module);
            }
            else if (projectItem is SideRailsEavesBeamProjectItem sideRailsEavesBeamProjectItem)
            {
                // An eaves beam item supplies its wall data and always opens in the Wall view.
                sideRailsData = sideRailsEavesBeamProjectItem.SideRailsWall;
                controlContent = GetViewByModule(Modules.Wall);
            }
            else
            {
                // Any other item type is rejected before a tab or view is created.
                throw new ArgumentException("projectItem is not an instance of SideRailsProjectItem");
            }

            // The tab exists before the view model opens the item, and FileOpened is sent only once
            // the item is loaded.
            ITabPage tabPage = New(controlContent, sideRailsData.CountryCode);
            controlContent.ViewModel.Open(projectItem);
            tabPage.SendEvent(TabEvents.FileOpened);

            return tabPage;
        }

        /// <summary>
        /// Every tab from this service gets an empty title, whatever the view.
        /// </summary>
        protected override string GetTitle(IControl view)
        {
            return "";
        }

        private IControl GetViewByModule(Modules module)
        {
            switch (module)
            {
                case Modules.Member:
                    return Container.Resolve<MemberModuleView>();

                case Modules.Wall:
                    return Container.Resolve<WallModuleView>();

                // Any Modules value other than Member or Wall, such as an integer 2 cast to
                // Modules, throws here.
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only links that target the side rails wall are handled. The wall page goes into a new group made
        /// from the home tab's group, and the link event is forwarded once the page is shown.
        /// </summary>
        private void OnOnlineModuleLinkEvent(OnlineModuleLinkEventArgs e)
        {
            if (e.Target != LinkModules.SideRailsWall)
            {
                return;
            }

            // Open Wall module
            ITabPage tabPage = New(Modules.Wall, e.CountryCode);
            ITab tabPageGroup = TabService.NewTab(GetOrCreateHomeTab().TabGroup, false);
            tabPageGroup.ChangePage(tabPage);
            tabPage.SendEvent(e);
        }
    }
}
