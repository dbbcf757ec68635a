namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// The kind of item a group of the web viewer's drawing is picked as.
  /// </summary>
  public abstract class SelectedType
  {
  }
}
