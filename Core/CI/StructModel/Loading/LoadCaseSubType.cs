namespace CI.StructModel.Loading
{
  /// <summary>
  /// The sub-kind of a load case, within its LoadCaseType.
  /// </summary>
  public enum LoadCaseSubType
  {
    NotSet,
    NaN,
    Standard,
    Dead,
    SelfWeight,
    DeadLoad_v1,
    DeadLoad_v2,
    Load_dead_include_self_weightA1_A2,
    Load_dead_exclude_self_weight,
    NonVaring,
    VariableStatic,
    UniformlyDistributedLoad,
    CatHGrassRoof,
    Roofed,
    Wind,
    Wind_no_1
  }
}
