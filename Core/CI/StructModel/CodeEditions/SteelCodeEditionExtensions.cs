namespace CI.StructModel.CodeEditions
{
  /// <summary>
  /// The design method of an American steel code edition.
  /// </summary>
  public static class SteelCodeEditionExtensions
  {
    public static bool IsLRFD(this SteelCodeEdition edition) =>
      edition == SteelCodeEdition.AmericanLrfd10 || edition == SteelCodeEdition.AmericanLrfd16 || edition == SteelCodeEdition.AmericanLrfd22;

    public static bool IsASD(this SteelCodeEdition edition) =>
      edition == SteelCodeEdition.AmericanAsd10 || edition == SteelCodeEdition.AmericanAsd16 || edition == SteelCodeEdition.AmericanAsd22;
  }
}
