namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// A group picked as a grid of bolts or anchors.
  /// </summary>
  public class SelectedTypeBoltGrid : SelectedType
  {
  }
}
