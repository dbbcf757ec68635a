namespace Pelvilor.CalcController.Purlins
{
  public static class CantileverDataTools
  {
    public static bool CanBeAccidentalExsd(this Pelvilor.DataModel.Purlins.CantileverData data)
    {
      // Austria, Hungary and Slovakia never allow this case as accidental; every other country,
      // including an unlisted one, does.
      if (data.CountryCode == DataModel.CountryCode.Austria ||
        data.CountryCode == DataModel.CountryCode.Hungary ||
        data.CountryCode == DataModel.CountryCode.Slovakia)
        return false;
      return true;
    }
    public static bool CanBeAccidentalExsf(this Pelvilor.DataModel.Purlins.CantileverData data)
    {
      // The excluded set differs from the one for Exsd: Germany is blocked here, Hungary is not.
      if (data.CountryCode == DataModel.CountryCode.Austria ||
        data.CountryCode == DataModel.CountryCode.Germany ||
        data.CountryCode == DataModel.CountryCode.Slovakia)
        return false;

      return true;
    }

  }
}
