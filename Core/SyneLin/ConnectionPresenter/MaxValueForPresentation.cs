namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// The largest values shown in the connection's 3D view, which the loads' arrows are scaled to.
  /// </summary>
  public class MaxValueForPresentation
  {
    public double PointLoad { get; set; } = 1.0;
  }
}
