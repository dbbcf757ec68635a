namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of a rectangular hollow section (m).
  /// </summary>
  public interface ICssDimensionRectangularHollow : IDimension
  {
    double D { get; set; }
    double B { get; set; }
    double t { get; set; }
    double r1 { get; set; }
    double r2 { get; set; }
  }
}
