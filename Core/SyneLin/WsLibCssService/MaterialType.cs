namespace SyneLin.WsLibCssService
{
  /// <summary>
  /// The kind of a library material, as a cross-section's slot takes it. The names standing for one
  /// value are one kind under the names the converters use.
  /// </summary>
  public enum MaterialType
  {
    GENERAL = 0,
    eSTEEL = 1,
    Steel = eSTEEL,
    SteelMetal = eSTEEL,
    eCONCRETE = 2,
    FinalConcrete = eCONCRETE,
    eWELD = 3,
    WeldJoined = eWELD,
    eTIMBER = 4,
    Wood = eTIMBER,
    eMPanel = 5,
    BoltGrade = 6,
    // The connection editor's names of the kinds above.
    SteelMaterial = eSTEEL,
    Electrode = eWELD,
    Concrete = eCONCRETE,
    Timber = eTIMBER,
    BoltAssemblyMaterial = BoltGrade,
  }
}
