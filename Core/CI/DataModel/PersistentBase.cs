namespace CI.DataModel
{
  /// <summary>
  /// Base of the objects kept in a project's storage: told when they are stored and loaded, and
  /// marked when they change so that the next commit writes them.
  /// </summary>
  public abstract class PersistentBase
  {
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
  }
}
