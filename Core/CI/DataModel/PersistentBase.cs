using System.ComponentModel;

namespace CI.DataModel
{
  /// <summary>
  /// Base of the objects kept in a project's storage: told when they are stored and loaded, marked
  /// when they change so that the next commit writes them, and telling their views of changes.
  /// </summary>
  public abstract class PersistentBase : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    public bool IsModified { get; private set; }

    public virtual void OnLoad()
    {
      IsModified = false;
    }

    public virtual void OnStore()
    {
      IsModified = false;
    }

    public virtual void Modify()
    {
      IsModified = true;
    }

    protected void NotifyPropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
