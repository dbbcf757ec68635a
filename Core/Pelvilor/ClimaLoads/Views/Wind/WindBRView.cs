using CommonServiceLocator;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// View of the wind-load module for Br and Ar: it holds its WindLoadBRViewModel under the
    /// "ViewModel" resource that ModuleViewBase reads, and hands the service locator on to it; its
    /// markup (WindBRView.xaml) shows the steps, the current page and the actions.
    /// </summary>
    public partial class WindBRView : ModuleViewBase
    {
        public WindBRView(IServiceLocator serviceLocator)
        {
            InitializeComponent();
            Resources["ViewModel"] = new WindLoadBRViewModel();
            Initialize(serviceLocator);
        }
    }
}
