namespace SyneLin.MprlClient.Properties
{
  /// <summary>
  /// The library editor's user settings: how its CSV table files separate fields, decimals and digit groups.
  /// </summary>
  public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
  {
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    [global::System.Configuration.UserScopedSetting]
    [global::System.Configuration.DefaultSettingValue(";")]
    public string FieldsDelimiter
    {
      get => (string)this["FieldsDelimiter"];
      set => this["FieldsDelimiter"] = value;
    }

    [global::System.Configuration.UserScopedSetting]
    [global::System.Configuration.DefaultSettingValue(".")]
    public string DecimalSeparator
    {
      get => (string)this["DecimalSeparator"];
      set => this["DecimalSeparator"] = value;
    }

    [global::System.Configuration.UserScopedSetting]
    [global::System.Configuration.DefaultSettingValue(" ")]
    public string NumberGroupSeparator
    {
      get => (string)this["NumberGroupSeparator"];
      set => this["NumberGroupSeparator"] = value;
    }
  }
}
