using System.Windows.Media;
using CI.DataModel;

namespace CI.Geometry3D.GeometryModel
{
  /// <summary>
  /// A slider on a line: a point that moves along it, drawn as a stack of three cylinders.
  /// </summary>
  public class Slider : ModelItem
  {
    public IPointOnLine BasePointOnLine { get; set; }

    public double Radius { get; set; }

    public double Height1 { get; set; }

    public double Height2 { get; set; }

    public double Height3 { get; set; }

    public double Scale { get; set; }

    public Color SliderColor { get; set; }
  }
}
