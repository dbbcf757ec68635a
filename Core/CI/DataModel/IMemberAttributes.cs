namespace CI.DataModel
{
  /// <summary>
  /// An item carrying attributes: further data of its own kinds, one of each type.
  /// </summary>
  public interface IMemberAttributes
  {
    bool GetAttribute<T>(out T attribute);
  }
}
