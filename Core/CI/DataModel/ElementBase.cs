using System;

namespace CI.DataModel
{
  /// <summary>
  /// Base of the stored items of a model: an Id in its container, a name (its default name where
  /// none is given), change notification and a copy.
  /// </summary>
  public abstract class ElementBase : PersistentBase, IModelItem, ICopyable
  {
    private string name;

    public int Id { get; set; }

    public Guid ContainerID { get; set; }

    public virtual string Name
    {
      get { return name; }
      set
      {
        name = value;
        OnPropertyChanged(nameof(Name));
      }
    }

    public virtual string DefaultName => GetType().Name + " " + Id;

    public virtual object GetShallowCopy()
    {
      return MemberwiseClone();
    }

    protected void OnPropertyChanged(string propertyName)
    {
      NotifyPropertyChanged(propertyName);
    }
  }
}
