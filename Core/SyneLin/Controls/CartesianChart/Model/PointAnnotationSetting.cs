namespace SyneLin.Controls.CartesianChart.Model
{
  /// <summary>
  /// A marked point of the chart with its label.
  /// </summary>
  public class PointAnnotationSetting : AnnotationSetting
  {
    public enum ShapeStyle
    {
      None,
      Circle,
      CircleWithFlag
    }

    public ShapeStyle Shape { get; set; }

    public double ShapeSize { get; set; }
  }
}
