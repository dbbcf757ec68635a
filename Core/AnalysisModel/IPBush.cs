namespace AnalysisModel
{
  /// <summary>
  /// A linear spring property (PBUSH): stiffnesses in the six components.
  /// </summary>
  public interface IPBush : IAnalysisElemBase
  {
    double[] K { get; }
  }
}
