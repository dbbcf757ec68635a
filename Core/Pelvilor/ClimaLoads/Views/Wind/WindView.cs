using CommonServiceLocator;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// View of the wind-load (EN) module: it holds its WindLoadViewModel under the "ViewModel" resource that
    /// ModuleViewBase reads, and hands the service locator on to it; its markup (WindView.xaml) shows the
    /// steps, the current page and the actions.
    /// </summary>
    public partial class WindView : ModuleViewBase
    {
        public WindView(IServiceLocator serviceLocator)
        {
            InitializeComponent();
            Resources["ViewModel"] = new WindLoadViewModel();
            Initialize(serviceLocator);
        }
    }
}
