using System.Collections.Generic;
using CI;

namespace SyneLin.WsBasicTypes
{
  /// <summary>
  /// Defaults of the shared settings by design code.
  /// </summary>
  public static class SharedSettingsHelper
  {
    /// <summary>
    /// The cross-section groups a new user of the code finds among the favourites: the American and
    /// Canadian codes' rolled shapes, the European ones for every other code.
    /// </summary>
    public static List<string> GetDefaultCss(CountryCode code)
    {
      if (code == CountryCode.ACI || code == CountryCode.CAN)
      {
        return new List<string> { "W", "C", "L", "HSS" };
      }

      return new List<string> { "IPE", "HEA", "HEB", "UPE", "L", "RHS", "SHS", "CHS" };
    }
  }
}
