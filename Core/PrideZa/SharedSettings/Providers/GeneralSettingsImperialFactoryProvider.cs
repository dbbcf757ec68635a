using CI.Units;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// The general settings a new user starts with, in imperial units.
    /// </summary>
    public class GeneralSettingsImperialFactoryProvider : UnitSystemFactoryProvider<GeneralSettings>
    {
        public GeneralSettingsImperialFactoryProvider(IKeyBuilder keyBuilder, IValuesToObjectTreeConverter valuesToObjectTreeConverter)
            : base(keyBuilder, valuesToObjectTreeConverter)
        {
        }

        protected override GeneralSettings TreeData => GeneralSettingsDefaults.Create(EUnitSystem.IMPERIAL);
    }
}
