/*
 * Shows purlin project items and online-module link transitions as tab pages. The constructor
 * subscribes to the link event. A module value is turned into a view in one of two ways: the wind
 * module comes from the climate-loads service, and every other module is a view type resolved from
 * the Unity container. Open wraps that view in a tab page for the item's country. It then has the
 * view model open the item, and only after that sends FileOpened. Tab titles combine the Purlins
 * resource with a per-view title.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.Purlins.Project;
using Pelvilor.Purlins.Services;
using Pelvilor.Purlins.Views;
using Pelvilor.Resources.Properties;
using Prism.Events;
using Unity;
using Module = Pelvilor.Purlins.Project.Modules;

namespace Instances
{
    
    internal class PurlinsTabPageService : BaseTabPageService, IPurlinsTabPageService, IProjectItemTabService
    {
        /// <summary>
        /// Supplies the wind view, because GetControlType has no case for the wind module.
        /// </summary>
        private readonly IClimaLoadsService ClimaLoadsService;

        public PurlinsTabPageService(IUnityContainer container, IClimaLoadsService climaLoadsService, IEventAggregator ea, ITabService tabService) : base(container, tabService)
        {
            this.ClimaLoadsService = climaLoadsService;
            // MakeOnlineModuleTransition then runs for every published link event, so it filters
            // by target itself.
            ea.GetEvent<OnlineModuleLinkEvent>().Subscribe(MakeOnlineModuleTransition);
        }

        protected override Type HomeViewType => typeof(PurlinsHomeView);

        /// <summary>
        /// Only the four spanned modules map to a type; any other value, including WindModule,
        /// throws NotImplementedException, so callers must handle WindModule first as
        /// GetViewByModule does.
        /// </summary>
        private Type GetControlType(Module module)
        {
            switch (module)
            {
                case Module.SameSpans:
                    return typeof(SameSpanView);
                case Module.VariableSpans:
                    return typeof(VariableSpan);
                
                case Module.EavesPurlin:
                    return typeof(EavesView);

                case Module.Cantilever:
                    return typeof(CantileverView);

                default: throw new NotImplementedException();
            }
        }

        protected override string GetTitle(IControl control)
        {
            // Example: a SameSpanView gives Purlins + " - " + TabTitle_SameSpans, while an
            // unrecognised control gets an empty name, leaving the title ending in " - ".
            return Resources.Purlins + @" - " + (GetItemName(control) ?? @"");
        }

        private string GetItemName(IControl control)
        {
            return control switch
            {
                SameSpanView _ => Resources.TabTitle_SameSpans,
                VariableSpan _ => Resources.TabTitle_VariableSpan,
                EavesView _ => Resources.TabTitle_EavesPurlin,
                CantileverView _ => Resources.TabTitle_Cantilever,
                WindView _ or WindBRView _ => Resources.TabTitle_WindModule,
                _ => string.Empty,
            };
        }

        public IControl GetViewByModule(Module module)
        {
            // Checked first because GetControlType would throw for this module.
            if (module == Module.WindModule)
                return ClimaLoadsService.GetWindView();

            return (IControl)Container.Resolve(GetControlType(module));
        }

        public override ITabPage Open(IProjectItem projectItem)
        {
            // Any item that is not a PurlinsProjectItem, including null, is rejected before a view
            // is created.
            PurlinsProjectItem purlinsProjectItem = projectItem as PurlinsProjectItem ?? throw new ArgumentException("Wrong item type.");

            IControl view = GetViewByModule(purlinsProjectItem.Module);

            ITabPage result = New(view, purlinsProjectItem.Country);

            // The page is built around the view first, then the item is loaded, and FileOpened is
            // sent only after loading.
            view.ViewModel.Open(projectItem);

            result.SendEvent(TabEvents.FileOpened);
            
            return result;
        }

        private void MakeOnlineModuleTransition(OnlineModuleLinkEventArgs e)
        {
            // Link events for any other target are ignored here.
            if (e.Target != LinkModules.PurlinsEavesBeam) 
                return;

            ITabPage tabPage = New(GetViewByModule(Module.EavesPurlin), e.CountryCode);
            // The new tab goes into the home tab's group, which GetOrCreateHomeTab creates if
            // needed.
            ITab emptyGroup = TabService.NewTab(GetOrCreateHomeTab().TabGroup, false);
            emptyGroup.ChangePage(tabPage);
            // The link arguments reach the page only after it has been placed in the tab.
            tabPage.SendEvent(e);
        }

        /// <summary>
        /// Explicit interface member that forwards to the inherited New.
        /// </summary>
        ITabPage IPurlinsTabPageService.New(IControl control, CountryCode countryCode)
        {
            return New(control, countryCode);
        }
    }
}
