/*
 * Stores and reads palette settings as XML strings inside an application settings object. Save
 * serializes a PaletteSettingData under one key and persists it, Load reads that key back, and
 * Default reads a separate default key.
 */
using System.Configuration;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using SyneLin.WsBase.Properties;
using SyneLin.WsBasicTypes;
using ConModeler.ConnectionPlugIn;

namespace ConModeler.Settings
{
  public static class PaletteSettingsDataManager
  {
    private static ApplicationSettingsBase settings;
    /// <summary>
    /// Falls back to SharedAppSettings.Default while no settings object has been assigned;
    /// assigning null restores that fallback.
    /// </summary>
    public static ApplicationSettingsBase Settings
    {
      get
      {
        return settings != null ? settings : SharedAppSettings.Default;
      }
      set
      {
        settings = value;
      }
    }

    /// <summary>
    /// Saves palette settings data into the application settings
    /// </summary>
    public static void Save(PaletteSettingData data)
    {
      XmlSerializer xmlSerializer = new XmlSerializer(typeof(PaletteSettingData));
      
      StringBuilder sb = new StringBuilder();
      StringWriter sw = new StringWriter(sb);

      xmlSerializer.Serialize(sw, data);
      // The whole object is kept as one XML string value; Save then persists all settings, not
      // only this key.
      Settings["SteelPaletteSettings"] = sb.ToString();
      
      Settings.Save();
      sw.Close();
    }

    /// <summary>
    /// Loads palette settings data from the application settings
    /// </summary>
    public static PaletteSettingData Load()
    {
        PaletteSettingData response = new PaletteSettingData();
        // Any failure, such as a missing or non-string value that leaves the reader without input,
        // or malformed XML, yields a new default-constructed PaletteSettingData.
        try
        {
          string l = Settings["SteelPaletteSettings"] as string;

          XmlSerializer serializer = new XmlSerializer(typeof(PaletteSettingData));
          // Prohibit makes any DTD in the stored XML raise an exception, which the catch turns
          // into the default result.
          XmlReader reader = new XmlTextReader(new StringReader(l)) { DtdProcessing = DtdProcessing.Prohibit };

          response = serializer.Deserialize(reader) as PaletteSettingData;
        }
        catch
        {
          response = new PaletteSettingData();
        }
        return response;

    }

    /// <summary>
    /// Function return Default structure for Expert palette service
    /// </summary>
    public static PaletteSettingData Default()
    {
      PaletteSettingData response = new PaletteSettingData();

      string xsDef = Settings["SteelPaletteSettingsDefault"] as string;

      XmlSerializer serializer = new XmlSerializer(typeof(PaletteSettingData));

      // Unlike Load, errors here are not caught and reach the caller.
      XmlReader rdr = new XmlTextReader(new StringReader(xsDef)) { DtdProcessing = DtdProcessing.Prohibit };
      return serializer.Deserialize(rdr) as PaletteSettingData;

    }
  }


}
