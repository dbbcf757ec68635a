namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of an angle (m).
  /// </summary>
  public interface ICssDimensionAngle : IDimension
  {
    double D { get; set; }
    double B { get; set; }
    double t { get; set; }
    double rw { get; set; }
    double r2 { get; set; }
    double Cx { get; set; }
    double Cy { get; set; }
  }
}
