namespace CI.StructModel.Structure
{
  /// <summary>
  /// How a lateral-torsional restraint holds a plate: along its whole line or at discrete points.
  /// </summary>
  public enum RestraintType
  {
    ContinuousRestraint,
    DiscreteRestraint,
    UniformFullSpan,
    Cantilever,
    Cross
  }
}
