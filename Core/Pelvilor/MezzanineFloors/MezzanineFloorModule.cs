using Prism.Ioc;
using Prism.Modularity;
using Pelvilor.Common;
using Pelvilor.MezzanineFloors.Services;

namespace Pelvilor.MezzanineFloors
{
    /// <summary>
    /// Prism module of the mezzanine floors, added to the catalog by the program's start. Prism
    /// calls RegisterTypes before OnInitialized, so the tab page service is registered when it is
    /// handed to the dispatcher for the MezzanineFloors category.
    /// </summary>
    public class MezzanineFloorModule : IModule
    {
        public void OnInitialized(IContainerProvider containerProvider)
        {
            containerProvider.Resolve<IProjectItemDispatcherTabService>().RegisterModuleTabService(ProductCategory.MezzanineFloors, containerProvider.Resolve<IMezzanineFloorsTabPageService>());
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IMezzanineFloorsTabPageService, MezzanineFloorsTabPageService>();
        }
    }
}
