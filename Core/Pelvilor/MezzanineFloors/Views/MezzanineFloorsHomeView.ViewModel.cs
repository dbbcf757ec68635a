using Pelvilor.MezzanineFloors.ViewModels;

namespace Pelvilor.MezzanineFloors.Views
{
    public partial class MezzanineFloorsHomeView
    {
        /// <summary>
        /// The mezzanine floor view model held in the ViewModel resource.
        /// </summary>
        public new MezzanineFloorViewModel ViewModel => (MezzanineFloorViewModel)base.ViewModel;

        partial void AddViewModel() => Resources["ViewModel"] = new MezzanineFloorViewModel();
    }
}
