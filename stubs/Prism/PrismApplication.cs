// Stand-in for the Prism package (Prism.Unity, Prism.Wpf): Prism.Unity.PrismApplication, the application
// base that builds the Unity container, loads the modules and shows the shell.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using CommonServiceLocator;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Unity;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Unity")]

namespace Prism.Unity
{
    /// <summary>
    /// At startup: OnStartup makes the container (with the event aggregator, module catalog, region manager
    /// and service locator in it), then calls RegisterTypes and ConfigureModuleCatalog; the modules loaded
    /// when available, in catalog order, all register their types and are then initialized; then come
    /// CreateShell and OnInitialized, which shows the shell.
    /// </summary>
    public abstract class PrismApplication : Application
    {
        private Window _shell;

        public IContainerProvider Container { get; private set; }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            var extension = new UnityContainerExtension(new UnityContainer());
            Container = extension;
            var moduleCatalog = new ModuleCatalog();
            extension.RegisterInstance<IContainerProvider>(extension);
            extension.RegisterInstance<IModuleCatalog>(moduleCatalog);
            extension.RegisterSingleton<IEventAggregator, EventAggregator>();
            extension.RegisterSingleton<IRegionManager, RegionManager>();
            var serviceLocator = new UnityServiceLocator(extension.Instance);
            extension.RegisterInstance<IServiceLocator>(serviceLocator);
            ServiceLocator.SetLocatorProvider(() => serviceLocator);

            RegisterTypes(extension);
            ConfigureModuleCatalog(moduleCatalog);
            InitializeModules(moduleCatalog, extension);

            _shell = CreateShell();
            if (_shell != null)
            {
                MainWindow = _shell;
            }

            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        protected abstract Window CreateShell();

        protected virtual void OnInitialized()
        {
            _shell?.Show();
        }

        private static void InitializeModules(IModuleCatalog moduleCatalog, UnityContainerExtension container)
        {
            List<IModule> modules = moduleCatalog.Modules
                .Where(m => m.InitializationMode == InitializationMode.WhenAvailable)
                .Select(m => (IModule)container.Resolve(Type.GetType(m.ModuleType, throwOnError: true)))
                .ToList();
            modules.ForEach(m => m.RegisterTypes(container));
            modules.ForEach(m => m.OnInitialized(container));
        }

        /// <summary>The common service locator over the Unity container.</summary>
        private sealed class UnityServiceLocator : ServiceLocatorImplBase
        {
            private readonly IUnityContainer _container;

            public UnityServiceLocator(IUnityContainer container)
            {
                _container = container;
            }

            protected override object DoGetInstance(Type serviceType, string key) => _container.Resolve(serviceType, key);

            protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => _container.ResolveAll(serviceType);
        }
    }
}
