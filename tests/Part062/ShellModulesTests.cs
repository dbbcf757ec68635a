using System;
using System.Collections.Generic;
using Pelvilor.ClimaLoads;
using Pelvilor.ClimaLoads.Services;
using Pelvilor.Common;
using Pelvilor.Common.Tabs;
using Pelvilor.MezzanineFloors;
using Pelvilor.MezzanineFloors.Services;
using Pelvilor.SideRails;
using Pelvilor.SideRails.Services;
using Prism.Events;
using Prism.Modularity;
using Prism.Unity;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class ShellModulesTests
    {
        private class Dispatcher : IProjectItemDispatcherTabService
        {
            public readonly List<(ProductCategory, IProjectItemTabService)> Joined = new List<(ProductCategory, IProjectItemTabService)>();
            public void Open(IProjectItem projectItem) { }
            public void RegisterModuleTabService(ProductCategory module, IProjectItemTabService tabService) => Joined.Add((module, tabService));
        }

        [Fact]
        public void CatalogModulesLoadedOnTheStartsRegistrationsJoinTheDispatcherForTheirCategories()
        {
            // The start's registrations that the modules use, then the modules in catalog order as Prism loads them.
            var container = new UnityContainerExtension(new UnityContainer());
            var dispatcher = new Dispatcher();
            container.RegisterSingleton<IEventAggregator, EventAggregator>();
            container.RegisterSingleton<IApplicationSettings, ZalveVan.AppSettings.ApplicationSettings>();
            container.RegisterSingleton<ITabService, Licensing.DefaultTabService>();
            container.RegisterInstance<IProjectItemDispatcherTabService>(dispatcher);
            IModule[] modules = { new ClimaLoadsModule(), new MezzanineFloorModule(), new SideRailsModule() };
            Array.ForEach(modules, m => m.RegisterTypes(container));
            Array.ForEach(modules, m => m.OnInitialized(container));

            var sideRails = container.Resolve<ISideRailsTabPageService>();
            Assert.Equal(new (ProductCategory, IProjectItemTabService)[]
            {
                (ProductCategory.MezzanineFloors, container.Resolve<IMezzanineFloorsTabPageService>()),
                (ProductCategory.SideRails, sideRails),
                (ProductCategory.PurlinsSideRailsLink, sideRails),
            }, dispatcher.Joined);
            Assert.Same(container.Resolve<IClimaLoadsService>(), container.Resolve<IClimaLoadsService>());
        }
    }
}
