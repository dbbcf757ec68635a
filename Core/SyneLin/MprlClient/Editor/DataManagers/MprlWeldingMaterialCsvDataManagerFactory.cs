using CI;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlClient.Editor.DataManagers
{
  /// <summary>
  /// Gives the reader of a code's weld materials from the CSV table files; null for a code that has
  /// no weld material of its own in the library.
  /// </summary>
  public static class MprlWeldingMaterialCsvDataManagerFactory
  {
    public static MprlWeldingMaterialCsvDataManager CreateObj(IStorage storage, CountryCode countryCode)
    {
      switch (countryCode)
      {
        case CountryCode.ECEN:
        case CountryCode.CHN:
        case CountryCode.HKG:
        case CountryCode.RUS:
        case CountryCode.IND:
        case CountryCode.AUS:
        case CountryCode.ACI:
        case CountryCode.CAN:
          return new MprlWeldingMaterialCsvDataManager();
      }
      return null;
    }
  }
}
