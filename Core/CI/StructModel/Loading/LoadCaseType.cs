namespace CI.StructModel.Loading
{
  /// <summary>
  /// The kind of a load case.
  /// </summary>
  public enum LoadCaseType
  {
    Permanent,
    Variable,
    Accidental,
    Load,
    ExploatationLoad,
    Fixed,
    Simple,
    Total,
    MainCasesAndCombinations,
    climatic_load,
    force_load
  }
}
