using Prism.Ioc;
using Prism.Modularity;
using Pelvilor.Common;
using Pelvilor.Universal.Services;

namespace Pelvilor.Universal
{
    public class UniversalModule : IModule
    {
        #region Implementation of IModule

        /// <summary>
        /// Notifies the module that it has be initialized.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
            var projectItemDispatcherTabService = containerProvider.Resolve<IProjectItemDispatcherTabService>();
            // The tab service is resolved from the container, so RegisterTypes must have
            // registered it before this runs; Prism calls RegisterTypes first.
            projectItemDispatcherTabService.RegisterModuleTabService(ProductCategory.Universal, containerProvider.Resolve<IUniversalTabPageService>());
        }

        /// <summary>
        /// Registers the types required by the Module.
        /// </summary>
        /// <param name="containerRegistry"></param>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // A single instance is shared by every project of the Universal category that the
            // dispatcher routes here.
            containerRegistry.RegisterSingleton<IUniversalTabPageService, UniversalTabPageService>();
        }

        #endregion
    }
}
