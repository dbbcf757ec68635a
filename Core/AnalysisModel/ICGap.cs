namespace AnalysisModel
{
  /// <summary>
  /// A gap element (CGAP) between two nodes.
  /// </summary>
  public interface ICGap : IAnalysisElemBase
  {
    int IdBeginNode { get; set; }

    int IdEndNode { get; set; }

    int IdPhysicalType1D { get; set; }
  }
}
