using System;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Universal.Views;
using Unity;

namespace Pelvilor.Universal.Services
{
    /// <summary>
    /// Opens the tabs of the Universal product. The view is picked from the module: Trimmer,
    /// StiffeningMember or Facade.
    /// </summary>
    internal class UniversalTabPageService : BaseTabPageService, IUniversalTabPageService
    {
        protected override Type HomeViewType => typeof(UniversalHomeView);

        public UniversalTabPageService(IUnityContainer container, ITabService tabService)
            : base(container, tabService)
        {
        }

        public ITabPage New(Modules module, CountryCode countryCode)
        {
            return New(GetViewByModule(module), countryCode);
        }

        /// <summary>
        /// Only items of the Universal product are opened; the module stored in the item's info
        /// picks the view. Any other item throws before a tab is created.
        /// </summary>
        public override ITabPage Open(IProjectItem projectItem)
        {
            if (projectItem?.Info?.Product != ProductCategory.Universal)
            {
                throw new ArgumentException("projectItem is not an item of the Universal product");
            }

            CountryCode countryCode = projectItem.Data switch
            {
                UniversalData data => data.CountryCode,
                StiffeningMemberData data => data.CountryCode,
                FacadeData data => data.CountryCode,
                _ => throw new ArgumentException("projectItem holds no data of a Universal module"),
            };
            IControl controlContent = GetViewByModule((Modules)Enum.Parse(typeof(Modules), projectItem.Info.Module));

            // The tab exists before the view model opens the item.
            ITabPage tabPage = New(controlContent, countryCode);
            controlContent.ViewModel.Open(projectItem);
            tabPage.SendEvent(TabEvents.FileOpened);

            return tabPage;
        }

        protected override string GetTitle(IControl view)
        {
            return "";
        }

        /// <summary>
        /// Only Trimmer, StiffeningMember and Facade have views. Column throws
        /// NotImplementedException.
        /// </summary>
        private IControl GetViewByModule(Modules module)
        {
            switch (module)
            {
                case Modules.Trimmer:
                    return Container.Resolve<TrimmerView>();

                case Modules.StiffeningMember:
                    return Container.Resolve<StiffeningMemberView>();

                case Modules.Facade:
                    return Container.Resolve<FacadeView>();

                default:
                    throw new NotImplementedException();
            }
        }
    }
}
