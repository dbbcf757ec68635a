using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Common
{
  public static class CountryHelper
  {
    /// <summary>
    /// The countries whose accidental snow cases carry the drifts (PL, ES, GB and IE, as the
    /// variable-span builder lists them for a drift on one side).
    /// </summary>
    public static bool IsZoneE_Active(VariableSpanData data)
    {
      return data.CountryCode == CountryCode.PL || data.CountryCode == CountryCode.ES || data.CountryCode == CountryCode.GB || data.CountryCode == CountryCode.IE;
    }
  }
}
