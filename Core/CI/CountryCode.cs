namespace CI
{
  /// <summary>
  /// The design codes and countries a library element belongs to. Several names stand for one code (the
  /// names differ between the library's tables and converters), so a stored name always parses back to it.
  /// </summary>
  public enum CountryCode
  {
    None = 0,
    ECEN = 1,
    Europe = ECEN,
    CEN = ECEN,
    EN = ECEN,
    gbEN = ECEN,
    CorrespondingEuropean = ECEN,
    SIA = 2,
    Singapore = SIA,
    GFRP = 3,
    Gfrp = GFRP,
    ACI = 4,
    UnitedStates = ACI,
    ASTM = ACI,
    usAISC = ACI,
    CAN = 5,
    Canada = CAN,
    czCSN = CAN,
    AUS = 6,
    Australia = AUS,
    auAS = AUS,
    RUS = 7,
    Russia = RUS,
    ruSNIP = RUS,
    CHN = 8,
    cnGB = CHN,
    China = CHN,
    IRC = CHN,
    IND = 9,
    India = IND,
    inIS = IND,
    HKG = 10,
    HongKong = HKG,
    hkBS = HKG,
    Malaysia = HKG,
    GER = 11,
    Brazil = 12,
    Indonesia = 13,
    CUSTOM = 14,
    General = 15,
    All = 16,
    Global = 17,
  }
}
