using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Attributes;
namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// Special <see cref="FactoryProvider{TRoot}"/> variant that is used at startup for retrieving
    /// default general settings. The point is that the unit system default can be read from the json
    /// file so there is no need to fetch general settings twice (once to retrieve unit system and 
    /// once to retrieve class instance).
    /// </summary>
    public class GeneralSettingsFactoryProvider : FactoryProvider<GeneralSettings>
    {
        /// <summary>
        /// Concrete general-settings variant. The unit system that picks the defaults is itself
        /// read through a general settings instance backed by the user file, with metric defaults
        /// as fallback.
        /// </summary>
        public GeneralSettingsFactoryProvider(
            GeneralSettingsMetricFactoryProvider metricFactoryProvider,
            GeneralSettingsImperialFactoryProvider imperialFactoryProvider,
            [UseProviders(typeof(WindowsUserProvider), typeof(GeneralSettingsMetricFactoryProvider))]
            ISettings<GeneralSettings> generalSettings)
            : base(metricFactoryProvider, imperialFactoryProvider, generalSettings)
        {
        }
    }
}
