namespace CI.DataModel
{
  /// <summary>
  /// An object that hands out a shallow copy of itself.
  /// </summary>
  public interface ICopyable
  {
    object GetShallowCopy();
  }
}
