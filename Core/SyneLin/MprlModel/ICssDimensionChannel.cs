namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of a channel (m).
  /// </summary>
  public interface ICssDimensionChannel : ICssDimensionISection
  {
    double CentroidPosition { get; set; }
    double Degrees { get; set; }
  }
}
