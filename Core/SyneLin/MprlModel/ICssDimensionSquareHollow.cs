namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of a square hollow section (m).
  /// </summary>
  public interface ICssDimensionSquareHollow : IDimension
  {
    double D { get; set; }
    double B { get; set; }
    double t { get; set; }
    double r1 { get; set; }
    double r2 { get; set; }
    double d { get; set; }
  }
}
