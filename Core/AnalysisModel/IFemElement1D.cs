namespace AnalysisModel
{
  /// <summary>
  /// A 1D element of the analysis model, between two nodes.
  /// </summary>
  public interface IFemElement1D
  {
    int IdPhysicalType1D { get; set; }
  }
}
