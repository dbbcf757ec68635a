using CommonServiceLocator;
using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// View of the wind-load (EN) module: it holds its WindLoadViewModel under the "ViewModel" resource that
    /// ModuleViewBase reads, and hands the service locator on to it.
    /// </summary>
    public partial class WindView : ModuleViewBase
    {
        public WindView(IServiceLocator serviceLocator)
        {
            AddViewModel();
            Initialize(serviceLocator);
        }

        /// <summary>
        /// Puts the WindLoadViewModel under the "ViewModel" resource (WindView.ViewModel.cs, built with the view model).
        /// </summary>
        partial void AddViewModel();
    }
}
