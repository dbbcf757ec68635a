namespace SyneLin.OpenModel
{
  /// <summary>
  /// Where an open model comes from: the design code its program works to, and whether its
  /// connections' equilibrium is to be checked.
  /// </summary>
  public class OriginSettings
  {
    public CountryCode CountryCode { get; set; }

    public bool CheckEquilibrium { get; set; }
  }
}
