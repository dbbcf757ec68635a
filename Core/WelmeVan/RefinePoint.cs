using CI.Geometry3D;

namespace WelmeVan
{
  /// <summary>
  /// A place where a plate is meshed finer: within radius r of Point the elements are din long.
  /// </summary>
  public class RefinePoint
  {
    public double r;

    public double din;

    public IPoint3D Point { get; set; }
  }
}
