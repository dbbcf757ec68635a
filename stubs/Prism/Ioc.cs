// Stand-in for the Prism package (Prism.Core, Prism.Unity): Prism.Ioc's container registry and provider,
// handing on to the Unity container package; the members the program calls.
using System;
using Unity;
using Unity.Lifetime;

namespace Prism.Ioc
{
    /// <summary>Registers types in the application's container.</summary>
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance<TInterface>(TInterface instance);

        IContainerRegistry RegisterSingleton<T>();

        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
    }

    /// <summary>Resolves types from the application's container.</summary>
    public interface IContainerProvider
    {
        T Resolve<T>();

        object Resolve(Type type);
    }
}

namespace Prism.Unity
{
    using Prism.Ioc;

    /// <summary>The registry and provider over one Unity container.</summary>
    public class UnityContainerExtension : IContainerRegistry, IContainerProvider
    {
        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
        }

        public IUnityContainer Instance { get; }

        public IContainerRegistry RegisterInstance<TInterface>(TInterface instance)
        {
            Instance.RegisterInstance(instance);
            return this;
        }

        public IContainerRegistry RegisterSingleton<T>()
        {
            Instance.RegisterSingleton<T>();
            return this;
        }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterType<TFrom, TTo>(new ContainerControlledLifetimeManager());
            return this;
        }

        public T Resolve<T>() => Instance.Resolve<T>();

        public object Resolve(Type type) => Instance.Resolve(type);
    }

}
