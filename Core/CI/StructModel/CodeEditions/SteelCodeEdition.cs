namespace CI.StructModel.CodeEditions
{
  /// <summary>
  /// The edition of the steel code a connection is checked to (American ASD/LRFD, Canadian).
  /// </summary>
  public enum SteelCodeEdition
  {
    None,
    AmericanAsd10,
    AmericanAsd16,
    AmericanAsd22,
    AmericanLrfd10,
    AmericanLrfd16,
    AmericanLrfd22,
    CanadianS16,
    CanadianS16Supp1
  }
}
