namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// A group picked as a pin.
  /// </summary>
  public class SelectedTypePin : SelectedType
  {
  }
}
