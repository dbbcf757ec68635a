namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// How a cross-section is made. Rolled and CF are the hot-rolled and cold-formed (bended) kinds
  /// under the names other files use.
  /// </summary>
  public enum FabricationType
  {
    General = 0,
    Hot = 1,
    Rolled = Hot,
    Welded = 2,
    Bended = 3,
    CF = Bended,
  }
}
