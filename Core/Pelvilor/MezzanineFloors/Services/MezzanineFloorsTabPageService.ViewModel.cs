using Pelvilor.MezzanineFloors.Views;

namespace Pelvilor.MezzanineFloors.Services
{
    internal partial class MezzanineFloorsTabPageService
    {
        partial void SelectModule(MezzanineFloorsHomeView view, DataModel.MezzanineFloorModule module) => view.ViewModel.SelectedModule = module;
    }
}
