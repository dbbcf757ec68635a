namespace CI.StructModel.Loading
{
  /// <summary>
  /// The coefficient by which one load case goes into a combination, with the case's index in the
  /// combination's rule.
  /// </summary>
  public class CombiCoefficient
  {
    public CombiCoefficient(float lcCoeff, int lcIndex, ILoadCase lc)
    {
      LcCoeff = lcCoeff;
      LcIndex = lcIndex;
      Lc = lc;
    }

    public float LcCoeff { get; set; }

    public int LcIndex { get; set; }

    public ILoadCase Lc { get; set; }

    /// <summary>
    /// The Id of the load case, 0 without one.
    /// </summary>
    public int LcId => Lc == null ? 0 : Lc.Id;
  }
}
