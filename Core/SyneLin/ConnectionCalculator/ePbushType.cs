namespace SyneLin.ConnectionCalculator
{
  /// <summary>
  /// The stiffness kinds of the analysis model's bush elements.
  /// </summary>
  public enum ePbushType
  {
    /// <summary>Rigid until it slips, then linear.</summary>
    RigidLin = 3
  }
}
