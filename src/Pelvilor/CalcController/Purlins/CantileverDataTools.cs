/*
 * Two extension methods decide from the cantilever data's country code alone whether the
 * accidental Exsd or Exsf case may apply, returning false for three listed countries and true
 * otherwise.
 */
namespace Pelvilor.CalcController.Purlins
{
  public static class CantileverDataTools
  {
    public static bool CanBeAccidentalExsd(this Pelvilor.DataModel.Purlins.CantileverData data)
    {
      // At and Sk are excluded in both methods, HU only here and De only in the Exsf check.
      if (data.CountryCode == DataModel.CountryCode.At ||
        data.CountryCode == DataModel.CountryCode.HU ||
        data.CountryCode == DataModel.CountryCode.Sk)
        return false;
      return true;
    }
    public static bool CanBeAccidentalExsf(this Pelvilor.DataModel.Purlins.CantileverData data)
    {
      // Any country code not listed, including a default value, falls through to true.
      if (data.CountryCode == DataModel.CountryCode.At ||
        data.CountryCode == DataModel.CountryCode.De ||
        data.CountryCode == DataModel.CountryCode.Sk)
        return false;

      return true;
    }

  }
}
