namespace SyneLin.MprlModel
{
  /// <summary>
  /// Diameter of a round bar (m).
  /// </summary>
  public interface ICssDimensionCircularBar : IDimension
  {
    double D { get; set; }
  }
}
