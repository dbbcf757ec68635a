namespace WelmeVan
{
  /// <summary>
  /// An inner line that the mesh must follow, by the 1-based numbers of its end points.
  /// </summary>
  public class ZeinerLine
  {
    public int From { get; set; }

    public int To { get; set; }
  }
}
