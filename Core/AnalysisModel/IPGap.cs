namespace AnalysisModel
{
  /// <summary>
  /// A gap property (PGAP): the closed gap's stiffness and its initial opening.
  /// </summary>
  public interface IPGap : IAnalysisElemBase
  {
    double KC { get; set; }

    double RO { get; set; }
  }
}
