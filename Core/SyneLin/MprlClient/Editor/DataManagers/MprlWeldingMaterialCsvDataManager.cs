using CI;
using PrideZa.DataAccess;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Mat.Weld;

namespace SyneLin.MprlClient.Editor.DataManagers
{
  /// <summary>
  /// Reads a data row of a weld materials' CSV table into the weld material of the table's code
  /// (as CSVParser reads the other materials).
  /// </summary>
  public class MprlWeldingMaterialCsvDataManager
  {
    public IMprlElement TryParseCsvData(string[] record, double[] unitCoeff, string[] tblHeader, CountryCode countryCode)
    {
      MprlWeldingMaterial material = countryCode switch
      {
        CountryCode.ECEN => new MprlWeldingMaterialECEN(),
        CountryCode.CHN => new MprlWeldingMaterialCHN(),
        CountryCode.HKG => new MprlWeldingMaterialHKG(),
        CountryCode.RUS => new MprlWeldingMaterialRUS(),
        CountryCode.IND => new MprlWeldingMaterialIS(),
        CountryCode.AUS => new MprlWeldingMaterialAS(),
        CountryCode.ACI => new MprlWeldingMaterialAISC(),
        CountryCode.CAN => new MprlWeldingMaterialCISC(),
        _ => null,
      };
      return CSVParser.ParseMaterial(material, MaterialType.Welding, countryCode, record, unitCoeff, tblHeader);
    }
  }
}
