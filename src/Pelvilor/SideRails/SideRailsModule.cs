using Prism.Ioc;
using Prism.Modularity;
using Pelvilor.Common;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails.Services;
using Pelvilor.SideRails.ViewModels;
using Pelvilor.SideRails.Views;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.SideRails
{
  /// <summary>
  /// Prism calls RegisterTypes before OnInitialized, so the tab page service is already registered
  /// when it is resolved here.
  /// </summary>
  public class SideRailsModule : IModule
  {
    public void OnInitialized(IContainerProvider containerProvider)
    {
      var tahTabServices = containerProvider.Resolve<IProjectItemDispatcherTabService>();
      // Both categories get the same singleton service instance, so side rail projects and
      // linked side rail and eaves beam projects share one tab page service.
      tahTabServices.RegisterModuleTabService(ProductCategory.SideRails, containerProvider.Resolve<ISideRailsTabPageService>());
      tahTabServices.RegisterModuleTabService(ProductCategory.PurlinsSideRailsLink, containerProvider.Resolve<ISideRailsTabPageService>());
    }

    public void RegisterTypes(IContainerRegistry containerRegistry)
    {
      containerRegistry.RegisterSingleton<ISideRailsTabPageService, SideRailsTabPageService>();
    }
  }
}
