using System.Configuration;

namespace SyneLin.WsBase.Properties
{
  /// <summary>
  /// The workspace's shared settings: the favourite cross-sections, the steel palette's settings and
  /// the unit system values are shown in by default.
  /// </summary>
  public sealed class SharedAppSettings : ApplicationSettingsBase
  {
    public static SharedAppSettings Default { get; } = (SharedAppSettings)Synchronized(new SharedAppSettings());

    [UserScopedSetting]
    [DefaultSettingValue("<favorites><css name=\"default\" /></favorites>")]
    public string FavoritesCrossSections
    {
      get => (string)this[nameof(FavoritesCrossSections)];
      set => this[nameof(FavoritesCrossSections)] = value;
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string SteelPaletteSettings
    {
      get => (string)this[nameof(SteelPaletteSettings)];
      set => this[nameof(SteelPaletteSettings)] = value;
    }

    [ApplicationScopedSetting]
    [DefaultSettingValue("<PaletteSettingData />")]
    public string SteelPaletteSettingsDefault => (string)this[nameof(SteelPaletteSettingsDefault)];

    [UserScopedSetting]
    [DefaultSettingValue("SI")]
    public string DefaultUnitSystem
    {
      get => (string)this[nameof(DefaultUnitSystem)];
      set => this[nameof(DefaultUnitSystem)] = value;
    }
  }
}
