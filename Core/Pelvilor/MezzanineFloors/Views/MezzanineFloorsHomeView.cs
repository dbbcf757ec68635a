using CommonServiceLocator;
using Pelvilor.Common;
using Pelvilor.MezzanineFloors.ViewModels;

namespace Pelvilor.MezzanineFloors.Views
{
    /// <summary>
    /// The mezzanine floor screen (its markup in MezzanineFloorsHomeView.xaml): the floor beam and
    /// the floor structure, each under its module. The home page and both modules' tabs use it.
    /// </summary>
    public partial class MezzanineFloorsHomeView : ModuleViewBase
    {
        public MezzanineFloorsHomeView(IServiceLocator serviceLocator)
        {
            InitializeComponent();
            Resources["ViewModel"] = new MezzanineFloorViewModel();
            Initialize(serviceLocator);
            // ModuleView_Loaded reads an opened item's saved results once the tab is shown.
            Loaded += (s, e) => ViewModel.ModuleView_Loaded.Execute(null);
        }

        /// <summary>
        /// The mezzanine floor view model held in the ViewModel resource.
        /// </summary>
        public new MezzanineFloorViewModel ViewModel => (MezzanineFloorViewModel)base.ViewModel;
    }
}
