using System.Globalization;
using System.Resources;

namespace SyneLin.MprlClient.Properties
{
  /// <summary>
  /// The library client's and editor's strings, from Resources.resx beside this file (plain words written here;
  /// the LNG keys hold their own names).
  /// </summary>
  public static class Resources
  {
    public static ResourceManager ResourceManager { get; } = new ResourceManager("SyneLin.MprlClient.Properties.Resources", typeof(Resources).Assembly);

    public static CultureInfo Culture { get; set; }

    public static string Delete => ResourceManager.GetString("Delete", Culture);

    public static string DeleteConfirm => ResourceManager.GetString("DeleteConfirm", Culture);

    public static string ImportNotSuccess => ResourceManager.GetString("ImportNotSuccess", Culture);

    public static string ImportSuccess => ResourceManager.GetString("ImportSuccess", Culture);

    public static string ImportInvalidData => ResourceManager.GetString("ImportInvalidData", Culture);

    public static string ImportDocumentVersionMismatch => ResourceManager.GetString("ImportDocumentVersionMismatch", Culture);

    public static string OverwritteQ => ResourceManager.GetString("OverwritteQ", Culture);

    public static string SaveAs => ResourceManager.GetString("SaveAs", Culture);

    public static string ExportTable => ResourceManager.GetString("ExportTable", Culture);

    public static string CsvSettings => ResourceManager.GetString("CsvSettings", Culture);

    public static string FieldsDelimiter => ResourceManager.GetString("FieldsDelimiter", Culture);

    public static string DecimalSeparator => ResourceManager.GetString("DecimalSeparator", Culture);

    public static string NumberGroupSeparator => ResourceManager.GetString("NumberGroupSeparator", Culture);

    public static string LNG001 => ResourceManager.GetString("LNG001", Culture);

    public static string LNG002 => ResourceManager.GetString("LNG002", Culture);

    public static string LNG003 => ResourceManager.GetString("LNG003", Culture);

    public static string LNG004 => ResourceManager.GetString("LNG004", Culture);

    public static string LNG005 => ResourceManager.GetString("LNG005", Culture);

    public static string LNG006 => ResourceManager.GetString("LNG006", Culture);

    public static string LNG007 => ResourceManager.GetString("LNG007", Culture);

    public static string LNG050 => ResourceManager.GetString("LNG050", Culture);

    public static string LNG060 => ResourceManager.GetString("LNG060", Culture);

    public static string LNG080 => ResourceManager.GetString("LNG080", Culture);

    public static string LNG081 => ResourceManager.GetString("LNG081", Culture);

    public static string LNG082 => ResourceManager.GetString("LNG082", Culture);

    public static string LNG083 => ResourceManager.GetString("LNG083", Culture);

    public static string LNG090 => ResourceManager.GetString("LNG090", Culture);

    public static string LNG091 => ResourceManager.GetString("LNG091", Culture);

    public static string LNG092 => ResourceManager.GetString("LNG092", Culture);

    public static string LNG093 => ResourceManager.GetString("LNG093", Culture);

    public static string LNG094 => ResourceManager.GetString("LNG094", Culture);

    public static string CsvSettingsMissing => ResourceManager.GetString("CsvSettingsMissing", Culture);

    public static string CsvSettingsDecimalClash => ResourceManager.GetString("CsvSettingsDecimalClash", Culture);
  }
}
