namespace AnalysisModel
{
  /// <summary>
  /// A single-point constraint (SPC) of a node: the components it fixes, each at a given value.
  /// </summary>
  public interface ISinglePointConstraint : IAnalysisElemBase
  {
    int IdNode { get; set; }

    void FreeAll();

    void SetConstraintInDirrection(int direction, double value = 0.0);
  }
}
