namespace SyneLin.OpenModel
{
  /// <summary>
  /// The design code of an open model; each name but EU (the European code, ECEN) is also a name of
  /// CI.CountryCode (EC8, the seismic Eurocode, goes with the European code).
  /// </summary>
  public enum CountryCode
  {
    None = 0,
    ECEN,
    SIA,
    ACI,
    CAN,
    AUS,
    RUS,
    CHN,
    IND,
    HKG,
    EC8,
    EU = ECEN,
  }
}
