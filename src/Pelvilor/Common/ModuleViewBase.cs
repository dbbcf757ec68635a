using System.Windows.Controls;
using CommonServiceLocator;

namespace Pelvilor.Common
{
    /// <summary>
    /// Base class for user control for module.
    /// </summary>
    /// <seealso cref="System.Windows.Controls.UserControl" />
    public abstract class ModuleViewBase : UserControl, IControl
    {
        /// <summary>
        /// The key of resource that contains view model of this module.
        /// </summary>
        private const string ViewModelResource = "ViewModel";

        /// <summary>
        /// Gets the view model.
        /// </summary>
        public IModuleViewModel ViewModel
        {
            get
            {
                return (IModuleViewModel)Resources[ViewModelResource];
            }
        }

        /// <summary>
        /// Initializes the specified service locator.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        protected void Initialize(IServiceLocator serviceLocator)
        {
            // The view model is initialized before being set as DataContext so bindings see it
            // ready.
            ViewModel.Initialize(serviceLocator);

            DataContext = ViewModel;
        }
    }
}
