using CommonServiceLocator;
using Pelvilor.ClimaLoads.ViewModels.Snow;
using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.Views.Snow
{
    /// <summary>
    /// View of the snow-load module: it holds its SnowViewModel under the "ViewModel" resource that
    /// ModuleViewBase reads, and hands the service locator on to it; its markup (SnowView.xaml) shows the
    /// wizard's steps, each step's page by the type of its navigator item, and previous and next.
    /// </summary>
    public partial class SnowView : ModuleViewBase
    {
        public SnowView(IServiceLocator serviceLocator)
        {
            InitializeComponent();
            Resources["ViewModel"] = new SnowViewModel();
            Initialize(serviceLocator);
        }
    }
}
