namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of a wide flat plate (m).
  /// </summary>
  public interface ICssDimensionWideFlatPlate : IDimension
  {
    double D { get; set; }
    double B { get; set; }
  }
}
