namespace CI.ControlLibraryWpf
{
  /// <summary>
  /// An item drawn beside a scene in its picture (switched off or on).
  /// </summary>
  public interface ISceneItem
  {
  }
}
