namespace SyneLin.WsLibCssService
{
  /// <summary>
  /// The kinds of material a cross-section's slot takes. The pairs of names are one kind under the
  /// names the converters use.
  /// </summary>
  public enum MaterialType
  {
    GENERAL = 0,
    eSTEEL = 1,
    SteelMetal = eSTEEL,
    eCONCRETE = 2,
    FinalConcrete = eCONCRETE,
    eWELD = 3,
    WeldJoined = eWELD,
    eTIMBER = 4,
    Wood = eTIMBER,
    eMPanel = 5,
  }
}
