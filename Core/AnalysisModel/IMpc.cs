namespace AnalysisModel
{
  /// <summary>
  /// A multipoint constraint: the sum of its terms (node, component, coefficient) is zero.
  /// </summary>
  public interface IMpc : IAnalysisElemBase
  {
    void AddPointConstrain(int node, int component, double coefficient);
  }
}
