namespace CI.EyeshotAdapter.WebDraw
{
  /// <summary>
  /// A group picked as a plate.
  /// </summary>
  public class SelectedTypePlate : SelectedType
  {
  }
}
