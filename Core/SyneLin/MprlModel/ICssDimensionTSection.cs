namespace SyneLin.MprlModel
{
  /// <summary>
  /// Dimensions of a T-section (m).
  /// </summary>
  public interface ICssDimensionTSection : ICssDimensionISection
  {
    bool mirrorY { get; set; }
  }
}
