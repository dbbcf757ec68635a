namespace CI.StructModel.Loading
{
  /// <summary>
  /// The nature of a load case, which decides how combinations treat it.
  /// </summary>
  public enum VariableType
  {
    Dead,
    Long_Dead,
    Live,
    Imposed_Cat_H,
    Snow,
    Wind,
    Climatic,
    Var_Accompaining,
    UnFavourable,
    Dependent,
    Auto,
    Angle,
    Center_of_shear_SV2,
    Von_Mises_stress,
    Other
  }
}
