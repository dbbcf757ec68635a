namespace CI.StructModel.Structure
{
  /// <summary>
  /// The kind of a lateral restraint.
  /// </summary>
  public enum LTBRestraintType
  {
    Lateral,
    Cross
  }
}
