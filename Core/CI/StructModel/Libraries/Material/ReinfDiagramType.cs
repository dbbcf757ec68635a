namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// The stress-strain diagram of a reinforcement or prestressing steel.
  /// </summary>
  public enum ReinfDiagramType
  {
    BilinearWithAnInclinedTopBranch,
    BilinerWithOutAnInclinedTopBranch,
    DefinedByUser,
  }
}
