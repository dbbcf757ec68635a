using CI.Units;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// The general settings a new user starts with, in metric units.
    /// </summary>
    public class GeneralSettingsMetricFactoryProvider : UnitSystemFactoryProvider<GeneralSettings>
    {
        public GeneralSettingsMetricFactoryProvider(IKeyBuilder keyBuilder, IValuesToObjectTreeConverter valuesToObjectTreeConverter)
            : base(keyBuilder, valuesToObjectTreeConverter)
        {
        }

        protected override GeneralSettings TreeData => GeneralSettingsDefaults.Create(EUnitSystem.METRIC);
    }
}
