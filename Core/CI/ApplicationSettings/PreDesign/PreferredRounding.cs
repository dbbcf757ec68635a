namespace CI.ApplicationSettings.PreDesign
{
  /// <summary>
  /// How the dimensions of new connection items are rounded: not at all, to metric steps, or to
  /// imperial ones (several names stand for one).
  /// </summary>
  public enum PreferredRounding
  {
    None = 0,
    Precise = None,
    EuropeanUnits = 1,
    Rounding = EuropeanUnits,
    English = 2,
    Imperial = English,
    IMPERIAL = English
  }
}
