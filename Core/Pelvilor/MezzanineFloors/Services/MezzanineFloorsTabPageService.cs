using System;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.MezzanineFloors.Project;
using Pelvilor.MezzanineFloors.Views;
using Unity;

namespace Pelvilor.MezzanineFloors.Services
{
    /// <summary>
    /// Opens mezzanine floor tabs. Both modules are shown by the one mezzanine floor view, whose
    /// view model switches between the floor beam and the floor structure.
    /// </summary>
    internal class MezzanineFloorsTabPageService : BaseTabPageService, IMezzanineFloorsTabPageService
    {
        protected override Type HomeViewType => typeof(MezzanineFloorsHomeView);

        public MezzanineFloorsTabPageService(IUnityContainer container, ITabService tabService)
            : base(container, tabService)
        {
        }

        public ITabPage New(Modules module, CountryCode countryCode)
        {
            return New(GetViewByModule(module), countryCode);
        }

        /// <summary>
        /// Only MezzFloorProjectItem is accepted. The tab exists before the view model opens the
        /// item, and FileOpened is sent once the item is loaded.
        /// </summary>
        public override ITabPage Open(IProjectItem projectItem)
        {
            MezzFloorProjectItem mezzFloorProjectItem = projectItem as MezzFloorProjectItem ?? throw new ArgumentException("projectItem is not an instance of MezzFloorProjectItem");

            IControl view = Container.Resolve<MezzanineFloorsHomeView>();
            ITabPage tabPage = New(view, ((DataModel.MezzanineFloors.MezzanineFloorsData)mezzFloorProjectItem.Data).CountryCode);
            view.ViewModel.Open(projectItem);
            tabPage.SendEvent(TabEvents.FileOpened);

            return tabPage;
        }

        /// <summary>
        /// The view model gives the tab its title.
        /// </summary>
        protected override string GetTitle(IControl view)
        {
            return "";
        }

        /// <summary>
        /// FloorBeam and FloorStructure open the view on their module; any other value throws
        /// NotImplementedException.
        /// </summary>
        private IControl GetViewByModule(Modules module)
        {
            MezzanineFloorsHomeView view = Container.Resolve<MezzanineFloorsHomeView>();
            switch (module)
            {
                case Modules.FloorBeam:
                    view.ViewModel.SelectedModule = DataModel.MezzanineFloorModule.FLOOR_BEAM;
                    return view;

                case Modules.FloorStructure:
                    view.ViewModel.SelectedModule = DataModel.MezzanineFloorModule.FLOOR_STRUCTURE;
                    return view;

                default:
                    throw new NotImplementedException();
            }
        }
    }
}
