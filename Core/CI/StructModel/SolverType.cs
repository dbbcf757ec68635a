namespace CI.StructModel
{
  /// <summary>
  /// The solver that an analysis model is written for.
  /// </summary>
  public enum SolverType
  {
    K2Solver
  }
}
