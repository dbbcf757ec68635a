namespace SyneLin.WsLibCssService.SceneDrw2D.Geometries2D
{
  /// <summary>
  /// A point of the reinforced-section drawing.
  /// </summary>
  public class Point2D
  {
    public double X { get; set; }

    public double Y { get; set; }

    public Point2D Clone() => new Point2D { X = X, Y = Y };
  }
}
