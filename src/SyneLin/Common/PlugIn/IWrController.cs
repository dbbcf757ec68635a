/*
 * Contract for a plug-in controller that holds data of type D, looks up wrapper collections by
 * string id and exposes a Unity container.
 */
using Unity;

namespace SyneLin.Common.PlugIn
{
  public interface IWrController<D> where D : class
  {
    DataChangedEventArg PopDataChangedBox();

    D Data { get; }

    IDiWrapperCollection this[string id] { get; }

    void InitializeData(D dataInput);

    void CleanData();

    IUnityContainer Context { get; }
  }
}
