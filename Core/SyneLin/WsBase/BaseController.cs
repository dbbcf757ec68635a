using System.ComponentModel;
using Unity;

namespace SyneLin.WsBase
{
  /// <summary>
  /// A controller of a workspace application: the container it resolves from, and the view model of
  /// the open project, which a project change replaces.
  /// </summary>
  public class BaseController<D, VM, S> : INotifyPropertyChanged
    where D : class where VM : class, IDataViewModel<D, S> where S : class, new()
  {
    protected readonly IUnityContainer myContainer;

    protected VM myViewModel;

    public BaseController(IUnityContainer container, IWsDalModel<D, S> dalModel)
    {
      myContainer = container;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>Takes the view model of the project now open.</summary>
    public virtual void OnProjectChanged(ProjectChangedEventArg<VM> arg)
    {
      myViewModel = arg?.ViewModel;
    }

    /// <summary>Hands the application's new navigator status to the open project's view model.</summary>
    public virtual void OnUIStatusChanged(NavigatorEventArg<D> newStatus)
    {
      myViewModel?.OnAppUIStatusChanged(newStatus);
    }

    protected void OnPropertyChanged(string name)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }
  }
}
