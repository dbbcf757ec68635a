using System.ComponentModel;
using Unity;

namespace SyneLin.Common
{
  /// <summary>
  /// The wrapper of one data item a view model edits:
  /// the item is Value; a subclass gives the item's id and copy, and tells the view of each change
  /// (UpdateUi).
  /// </summary>
  public abstract class DiWrapper<T> : IDiWrapper, INotifyPropertyChanged
  {
    protected T myValue;

    protected DiWrapper(IUnityContainer unity)
    {
      Unity = unity;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The container the wrapper was made by.
    /// </summary>
    public IUnityContainer Unity { get; }

    public T Value
    {
      get => myValue;
      set
      {
        myValue = value;
        UpdateUi();
      }
    }

    public abstract int GetID(T from);

    public abstract void SetID(T to, int id);

    public abstract void Copy(T from, T to);

    /// <summary>
    /// Tells the view that every property may have changed.
    /// </summary>
    protected void UpdateUi()
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
    }
  }
}
