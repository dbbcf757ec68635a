namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of an I-section (m).
  /// </summary>
  public interface ICssDimensionISection : IDimension
  {
    double D { get; set; }
    double B { get; set; }
    double tw { get; set; }
    double tf { get; set; }
    double rw { get; set; }
    double tapperF { get; set; }
    double r1 { get; set; }
  }
}
