namespace CI.DataModel
{
  /// <summary>
  /// An item that gives a copy of itself.
  /// </summary>
  public interface ICopyable
  {
    object GetShallowCopy();
  }
}
