namespace CI.StructModel.Loading
{
  /// <summary>
  /// The axes in which a load's components are given: the member's own (local) or the model's (global).
  /// </summary>
  public enum LoadDirection
  {
    Local,
    Global,
    LD_Z_Loc,
    BOTH,
    ComponentInExactPointGCS
  }
}
