using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using SyneLin.Connections;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Makes the library command of an operation's command id: the library command class that
    /// carries that id as its Guid, given the editor's context provider that the container holds.
    /// </summary>
    public class LibCommandFactory
    {
        private readonly IUnityContainer container;

        public LibCommandFactory(IUnityContainer container, IConnectionCommandFactory commandFactory)
        {
            this.container = container;
        }

        public ILibCmdItem CreateType(Guid commandId)
        {
            Type type = typeof(LibCommandFactory).Assembly.GetTypes().FirstOrDefault(t => !t.IsAbstract && typeof(ILibCmdItem).IsAssignableFrom(t)
                && t.GetCustomAttribute<GuidAttribute>() is GuidAttribute id && new Guid(id.Value) == commandId);
            if (type == null)
            {
                throw new ArgumentException("No library command has the command id " + commandId + ".", nameof(commandId));
            }

            // Each library command takes the context provider first; its other parameters keep their defaults.
            var provider = container != null && container.IsRegistered<IConnectionEditorContextProvider>() ? container.Resolve<IConnectionEditorContextProvider>() : null;
            ConstructorInfo ctor = type.GetConstructors().First(c => c.GetParameters().FirstOrDefault()?.ParameterType == typeof(IConnectionEditorContextProvider));
            return (ILibCmdItem)ctor.Invoke(ctor.GetParameters().Select(p => p.Position == 0 ? provider : p.DefaultValue).ToArray());
        }
    }
}
