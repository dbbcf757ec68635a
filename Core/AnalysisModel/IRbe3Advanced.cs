namespace AnalysisModel
{
  /// <summary>
  /// An interpolation element whose grid nodes each have their own components (an interpolation element of the model's Rbes3 too).
  /// </summary>
  public interface IRbe3Advanced : IRbe3
  {
    void AddGridNode(int node, double weight, string componentNumbers);
  }
}
