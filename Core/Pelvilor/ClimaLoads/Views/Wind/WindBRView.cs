using CommonServiceLocator;
using Pelvilor.Common;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// View of the wind-load module for Br and Ar: it holds its WindLoadBRViewModel under the
    /// "ViewModel" resource that ModuleViewBase reads, and hands the service locator on to it.
    /// </summary>
    public partial class WindBRView : ModuleViewBase
    {
        public WindBRView(IServiceLocator serviceLocator)
        {
            AddViewModel();
            Initialize(serviceLocator);
        }

        /// <summary>
        /// Puts the WindLoadBRViewModel under the "ViewModel" resource (WindBRView.ViewModel.cs, built with the view model).
        /// </summary>
        partial void AddViewModel();
    }
}
