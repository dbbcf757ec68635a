// Stand-in for the Prism package (Prism.Core, Prism.Wpf): Prism.Modularity's modules and module catalog,
// the members the program calls.
using System;
using System.Collections.Generic;
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>A part of the application that registers its types and then initializes itself.</summary>
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    public enum InitializationMode
    {
        /// <summary>Loaded at startup.</summary>
        WhenAvailable,

        /// <summary>Loaded only when asked for.</summary>
        OnDemand
    }

    /// <summary>Names a module's type (assembly-qualified) and when it loads.</summary>
    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        public string ModuleType { get; set; }

        public InitializationMode InitializationMode { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        IModuleCatalog AddModule(ModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => _modules;

        public IModuleCatalog AddModule(ModuleInfo moduleInfo)
        {
            if (moduleInfo == null)
            {
                throw new ArgumentNullException(nameof(moduleInfo));
            }

            if (_modules.Exists(m => m.ModuleName == moduleInfo.ModuleName))
            {
                throw new InvalidOperationException($"A module named {moduleInfo.ModuleName} is in the catalog already.");
            }

            _modules.Add(moduleInfo);
            return this;
        }
    }
}
