using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry2D
{
  /// <summary>
  /// A curve of a material at one temperature.
  /// </summary>
  public class TemperatureCurve2D
  {
    public double Temperature { get; set; }

    public List<Point2D> Points { get; set; }
  }
}
