namespace CI.StructModel
{
  /// <summary>
  /// The solver that an analysis model is written for.
  /// </summary>
  public enum SolverType
  {
    K2Solver,

    /// <summary>
    /// Another analysis program, whose results are read back by its own reader.
    /// </summary>
    AxisVM
  }
}
