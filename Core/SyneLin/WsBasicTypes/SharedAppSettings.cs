using System.Configuration;

namespace SyneLin.WsBasicTypes
{
  /// <summary>
  /// The settings the workspace applications share: the favourite cross-sections, as XML of css nodes
  /// (a first start holds the node named 'default', which the design code's groups replace).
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

    /// <summary>The steel palette's state as XML; empty until the palette is first saved.</summary>
    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string SteelPaletteSettings
    {
      get => (string)this[nameof(SteelPaletteSettings)];
      set => this[nameof(SteelPaletteSettings)] = value;
    }

    /// <summary>The steel palette's state a new user starts with.</summary>
    [ApplicationScopedSetting]
    [DefaultSettingValue("<PaletteSettingData />")]
    public string SteelPaletteSettingsDefault => (string)this[nameof(SteelPaletteSettingsDefault)];
  }
}
