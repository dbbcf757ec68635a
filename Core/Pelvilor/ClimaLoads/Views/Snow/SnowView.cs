using CommonServiceLocator;
using Pelvilor.ClimaLoads.ViewModels.Snow;
using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.Views.Snow
{
    /// <summary>
    /// View of the snow-load module: it holds its SnowViewModel under the "ViewModel" resource that
    /// ModuleViewBase reads, and hands the service locator on to it.
    /// </summary>
    public class SnowView : ModuleViewBase
    {
        public SnowView(IServiceLocator serviceLocator)
        {
            Resources["ViewModel"] = new SnowViewModel();
            Initialize(serviceLocator);
        }
    }
}
