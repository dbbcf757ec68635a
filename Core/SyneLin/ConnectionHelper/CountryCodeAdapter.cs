namespace SyneLin.ConnectionHelper
{
  /// <summary>
  /// Gives an open model's design code the name that both CI.CountryCode and the connection's
  /// CodeType know it by.
  /// </summary>
  public static class CountryCodeAdapter
  {
    /// <summary>
    /// The name of the code; a code that connections are not checked to (SIA) keeps its own name,
    /// which CodeType does not parse.
    /// </summary>
    public static string CountryCodeAdapt(SyneLin.OpenModel.CountryCode countryCode)
    {
      switch (countryCode)
      {
        case SyneLin.OpenModel.CountryCode.ECEN:
          return "EN";
        case SyneLin.OpenModel.CountryCode.ACI:
          return "AISC";
        case SyneLin.OpenModel.CountryCode.RUS:
          return "Russia";
        case SyneLin.OpenModel.CountryCode.HKG:
          return "HongKong";
        default:
          return countryCode.ToString();
      }
    }
  }
}
