namespace CI.GraphicModel
{
  /// <summary>
  /// What a drag of the mouse does in a viewport: nothing special, or zoom to the window drawn.
  /// </summary>
  public enum ViewActionMode
  {
    None,
    ZoomWindow
  }
}
