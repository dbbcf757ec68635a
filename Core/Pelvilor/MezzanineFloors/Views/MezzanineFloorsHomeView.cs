using CommonServiceLocator;
using Pelvilor.Common;
using Pelvilor.MezzanineFloors.ViewModels;

namespace Pelvilor.MezzanineFloors.Views
{
    /// <summary>
    /// The mezzanine floor screen: its view model shows the module selection first, then the floor
    /// beam or the floor structure. The home page and both modules' tabs use it.
    /// </summary>
    public class MezzanineFloorsHomeView : ModuleViewBase
    {
        public MezzanineFloorsHomeView(IServiceLocator serviceLocator)
        {
            Resources["ViewModel"] = new MezzanineFloorViewModel();
            Initialize(serviceLocator);
        }

        /// <summary>
        /// The mezzanine floor view model held in the ViewModel resource.
        /// </summary>
        public new MezzanineFloorViewModel ViewModel => (MezzanineFloorViewModel)base.ViewModel;
    }
}
