namespace SyneLin.Common
{
  /// <summary>
  /// The kind of an undo/redo client.
  /// </summary>
  public enum UrClientType
  {
    Common
  }
}
