using System.Threading;
using System.Linq.Expressions;
using System;
using PrideZa.SharedSettings.Models;
using System.Threading.Tasks;
using CI.Units;
using System.Collections.Generic;
using PrideZa.SharedSettings.Attributes;
namespace PrideZa.SharedSettings.Providers
{
    /// <summary>
    /// Provider switching between the metric and the imperial providers based on the 
    /// unit system defined by <see cref="GeneralSettings"/>.  
    /// </summary>
    /// <typeparam name="TRoot">Settings root type.</typeparam>
    public abstract class FactoryProvider<TRoot> : IReadOnlyProvider where TRoot : IRoot, new()
    {
        /// <summary>
        /// Picks the metric or imperial default provider on every fetch, from the current unit
        /// system in general settings.
        /// </summary>
        private readonly UnitSystemFactoryProvider<TRoot> metricFactoryProvider;
        private readonly UnitSystemFactoryProvider<TRoot> imperialFactoryProvider;
        private readonly ISettings<GeneralSettings> generalSettings;

        /// <summary>
        /// General settings are read from the user provider with metric factory defaults as
        /// fallback. This means selecting the unit system never depends on the unit system itself.
        /// </summary>
        protected FactoryProvider(
            UnitSystemFactoryProvider<TRoot> metricFactoryProvider,
            UnitSystemFactoryProvider<TRoot> imperialFactoryProvider,
            [UseProviders(typeof(WindowsUserProvider), typeof(GeneralSettingsMetricFactoryProvider))]
            ISettings<GeneralSettings> generalSettings)
        {
            this.metricFactoryProvider = metricFactoryProvider;
            this.imperialFactoryProvider = imperialFactoryProvider;
            this.generalSettings = generalSettings;
        }

        /// <summary>
        /// IReadonlyProvider Fetch() implementation
        /// </summary>
        /// <param name="keys">Set of keys pointing to data form which data should be read.
        /// As an argument <see cref="KeyBuilder.BuildKeyTypes{TRoot, T}"/> output is expected</param>
        /// <returns>Returns list of object read at positions of provided keys.
        /// If the data type is not found at a certain key the item is set to null.</returns>
        public List<object> Fetch(SortedSet<KeyWithType> keys)
        {
            var internalProvider = SelectFactoryProvider();
            return internalProvider.Fetch(keys);
        }

        /// <summary>
        /// IReadonly provider FetchAsync() implementation
        /// </summary>
        /// <param name="keys">Set of keys pointing to data form which data should be read.
        /// As an argument <see cref="KeyBuilder.BuildKeyTypes{TRoot, T}"/> output is expected</param>
        /// <param name="cancellationToken">Token to cancel the async operation</param>
        /// <returns>Returns list of object read at positions of provided keys.
        /// If the data type is not found at a certain key the item is set to null.
        /// </returns>
        public async Task<List<object>> FetchAsync(SortedSet<KeyWithType> keys, CancellationToken cancellationToken = default)
        {
            var internalProvider = await SelectFactoryProviderAsync(cancellationToken);
            return await internalProvider.FetchAsync(keys, cancellationToken);
        }

        /// <summary>
        /// IReadonly provider FetchAll() implemenation
        /// </summary>
        /// <returns>Returns SortedDictionary with a key that the value is assigned to and the value</returns>
        public SortedDictionary<Key, object> FetchAll()
        {
            var internalProvider = SelectFactoryProvider();
            return internalProvider.FetchAll();
        }

        /// <summary>
        /// IReadonly provider FetchAllAsync() implemenation
        /// </summary>
        /// <param name="cancellationToken">Token to cancel the async operation</param>
        /// <returns>Returns SortedDictionary with a key that the value is assigned to and the value</returns>
        public async Task<SortedDictionary<Key, object>> FetchAllAsync(CancellationToken cancellationToken = default)
        {
            var internalProvider = await SelectFactoryProviderAsync(cancellationToken);
            // The cancellation token is not passed to the inner FetchAllAsync call.
            return await internalProvider.FetchAllAsync();
        }

        private UnitSystemFactoryProvider<TRoot> SelectFactoryProvider()
        {
            var ut = generalSettings.Fetch(root => root.Customization.Localization.DefaultUnitSystem);
            return SelectFactoryProviderGiven(ut);
        }

        private async Task<UnitSystemFactoryProvider<TRoot>> SelectFactoryProviderAsync(CancellationToken cancellationToken)
        {
            var ut = await generalSettings.FetchAsync(root => root.Customization.Localization.DefaultUnitSystem,
                                       cancellationToken);
            return SelectFactoryProviderGiven(ut);
        }

        /// <summary>
        /// Any unit system other than METRIC or IMPERIAL throws NotSupportedException rather than
        /// falling back to a default.
        /// </summary>
        private UnitSystemFactoryProvider<TRoot> SelectFactoryProviderGiven(EUnitSystem unitSystem)
            => unitSystem switch
            {
                EUnitSystem.METRIC => metricFactoryProvider,
                EUnitSystem.IMPERIAL => imperialFactoryProvider,
                _ => throw new NotSupportedException($"Not expected direction value: {unitSystem}"),
            };
    }
}
