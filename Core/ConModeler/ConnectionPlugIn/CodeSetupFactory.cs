using System;
using System.Linq;
using System.Runtime.InteropServices;
using SyneLin.Common;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Makes the code setup item of a library item type: the CodeSetupItem whose Guid is the type's
    /// id, with the units the container holds.
    /// </summary>
    public class CodeSetupFactory
    {
        private readonly IUnityContainer container;

        public CodeSetupFactory(IUnityContainer container)
        {
            this.container = container;
        }

        public CodeSetupItem CreateType(Guid typeId)
        {
            Type type = typeof(CodeSetupItem).Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract && typeof(CodeSetupItem).IsAssignableFrom(t) && t.GetCustomAttributes(typeof(GuidAttribute), false).OfType<GuidAttribute>().Any(g => new Guid(g.Value) == typeId));
            if (type == null)
            {
                throw new ArgumentException("No code setup has the type " + typeId + ".", nameof(typeId));
            }

            IUnitsProvider units = container != null && container.IsRegistered<IUnitsProvider>() ? container.Resolve<IUnitsProvider>() : null;
            return (CodeSetupItem)Activator.CreateInstance(type, units);
        }
    }
}
