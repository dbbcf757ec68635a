namespace SyneLin.MprlService.Properties
{
  /// <summary>
  /// The library service's settings: the file name of the user's own tables.
  /// </summary>
  public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    [global::System.Configuration.ApplicationScopedSetting]
    [global::System.Configuration.DefaultSettingValue("MprlUserTables.xml")]
    public string XamlMprlUserTablesFileName => (string)this["XamlMprlUserTablesFileName"];
  }
}
