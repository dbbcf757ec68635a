namespace CI
{
  /// <summary>
  /// The design codes and countries a library element belongs to. Several names stand for one code (the
  /// names differ between the library's tables and converters), so a stored name always parses back to it. The D_ names are those of the workspace's design code settings.
  /// </summary>
  public enum CountryCode
  {
    None = 0,
    ECEN = 1,
    CEN = ECEN,
    EN = ECEN,
    gbEN = ECEN,
    CorrespondingEuropean = ECEN,
    SIA = 2,
    GFRP = 3,
    ACI = 4,
    ASTM = ACI,
    usAISC = ACI,
    CAN = 5,
    czCSN = CAN,
    AUS = 6,
    auAS = AUS,
    RUS = 7,
    ruSNIP = RUS,
    CHN = 8,
    cnGB = CHN,
    China = CHN,
    IRC = CHN,
    IND = 9,
    inIS = IND,
    HKG = 10,
    hkBS = HKG,
    Malaysia = HKG,
    GER = 11,
    Brazil = 12,
    Indonesia = 13,
    CUSTOM = 14,
    General = 15,
    All = 16,
    Global = 17,
    Slovakia = 18,
    D_NONE = None,
    D_DEFAULT = ECEN,
    D_SLOVAKIA = Slovakia,
    D_AMERICAN = ACI,
    D_CANADA = CAN,
    D_AUSTRALIA = AUS,
    D_RU = RUS,
    D_CHINA = CHN,
    D_INDIA = IND,
    D_HK = HKG,
  }
}
