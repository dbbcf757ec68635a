using System;
using Prism.Commands;
using Unity;

namespace SyneLin.WsBase
{
  /// <summary>
  /// The controller of a workspace application's main region: the project command that the toolbar
  /// hands its project buttons to, and the call that the toolbar refreshes its buttons on.
  /// </summary>
  public abstract class MainRegionControllerBase<D, VM, S> : BaseController<D, VM, S>
    where D : class where VM : class, IDataViewModel<D, S> where S : class, new()
  {
    protected MainRegionControllerBase(IUnityContainer container, IWsDalModel<D, S> dalModel)
      : base(container, dalModel)
    {
    }

    public event Action OnRefreshUI;

    public abstract DelegateCommand<string> ActionProjectCommand { get; }

    protected void RefreshUI()
    {
      OnRefreshUI?.Invoke();
    }
  }
}
