using CommonServiceLocator;
using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.Views.Snow
{
    /// <summary>
    /// View of the snow-load module: it holds its SnowViewModel under the "ViewModel" resource that
    /// ModuleViewBase reads, and hands the service locator on to it.
    /// </summary>
    public partial class SnowView : ModuleViewBase
    {
        public SnowView(IServiceLocator serviceLocator)
        {
            AddViewModel();
            Initialize(serviceLocator);
        }

        /// <summary>
        /// Puts the SnowViewModel under the "ViewModel" resource (SnowView.ViewModel.cs, built with the view model).
        /// </summary>
        partial void AddViewModel();
    }
}
