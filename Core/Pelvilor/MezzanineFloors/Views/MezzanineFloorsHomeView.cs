using CommonServiceLocator;
using Pelvilor.Common;

namespace Pelvilor.MezzanineFloors.Views
{
    /// <summary>
    /// The mezzanine floor screen: its view model shows the module selection first, then the floor
    /// beam or the floor structure. The home page and both modules' tabs use it.
    /// </summary>
    public partial class MezzanineFloorsHomeView : ModuleViewBase
    {
        public MezzanineFloorsHomeView(IServiceLocator serviceLocator)
        {
            AddViewModel();
            Initialize(serviceLocator);
        }

        /// <summary>
        /// Puts the MezzanineFloorViewModel under the "ViewModel" resource (MezzanineFloorsHomeView.ViewModel.cs,
        /// built with the view model).
        /// </summary>
        partial void AddViewModel();
    }
}
