namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A point in a plane (a plate's, a section's or a curve's).
  /// </summary>
  public class Point2D
  {
    public double X { get; set; }

    public double Y { get; set; }
  }
}
