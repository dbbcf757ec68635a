namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// A group picked as a weld.
  /// </summary>
  public class SelectedTypeWeld : SelectedType
  {
  }
}
