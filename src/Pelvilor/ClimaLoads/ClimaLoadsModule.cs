/*
 * Prism module for the climate loads feature. At registration it binds IClimaLoadsService to
 * ClimaLoadsService as a container singleton, so every resolution shares one instance. Its
 * initialization step does nothing further.
 */
using Pelvilor.Common;
using Prism.Ioc;
using Prism.Modularity;
using ZalveVan.Views;
using Pelvilor.ClimaLoads.Views.Wind;
using Pelvilor.ClimaLoads.Services;
using Holders;

[assembly: AssemblyInfo(@"Pelvilor.ClimaLoads.LoadsDialogs")]

namespace Pelvilor.ClimaLoads
{
    public class ClimaLoadsModule : IModule
    {
        public ClimaLoadsModule()
        {

        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IClimaLoadsService, ClimaLoadsService>();
        }
    }
}
