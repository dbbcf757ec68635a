namespace SyneLin.MprlModel.Material.RUS
{
  /// <summary>
  /// How a weld is made by the SNIP code.
  /// </summary>
  public enum WeldingTypeSNIP
  {
    NotFriction = 0,
    Friction = 1,
  }
}
