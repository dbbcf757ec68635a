namespace AnalysisModel
{
  /// <summary>
  /// An interpolation element whose grid nodes each have their own components.
  /// </summary>
  public interface IRbe3Advanced : IAnalysisElemBase
  {
    int GridNode { get; set; }

    string ComponentNumbers { get; set; }

    void AddGridNode(int node, double weight, string componentNumbers);
  }
}
