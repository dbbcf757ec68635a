namespace CI.StructModel.Structure
{
  /// <summary>
  /// Which flange a lateral restraint holds.
  /// </summary>
  public enum LTBRestraintOrientation
  {
    Top,
    Bottom
  }
}
