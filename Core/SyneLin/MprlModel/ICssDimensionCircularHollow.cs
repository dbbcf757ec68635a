namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of a circular hollow section (m).
  /// </summary>
  public interface ICssDimensionCircularHollow : IDimension
  {
    double D { get; set; }
    double t { get; set; }
  }
}
