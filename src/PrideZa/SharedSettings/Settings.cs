/*
 * Builds typed settings objects by reading from an ordered chain of read-only providers, and
 * writes object trees back to one chosen write-only provider. A read turns the expression path
 * into a sorted set of typed keys. It then asks each provider in turn only for the keys that still
 * lack a value, merges what comes back, and stops once every key has a value. The filled values,
 * in key order, go to the converter, which rebuilds the requested object. Writes run the other
 * way: the converter flattens an object into values, these are paired by position with keys built
 * from the path, and the result is written to the provider and then reported to the subscribers
 * manager.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using PrideZa.Diagnostics;
using PrideZa.SharedSettings.Exceptions;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// Reads and writes keep one rule: values are matched to keys by position, in the sorted order
    /// of the key set. The key builder and the converter must therefore agree on that order, or
    /// values land on the wrong keys.
    /// </summary>
    public class Settings<TRoot> : ISettings<TRoot> where TRoot : IRoot, new()
    {
        /// <summary>
        /// A static field in a generic class exists once per closed type, so every Settings
        /// instance with the same TRoot shares this logger.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("settings.settings");
        private readonly IKeyBuilder keyBuilder;
        /// <summary>
        /// The order in which this collection enumerates sets precedence: a key filled by an
        /// earlier provider is never requested from a later one.
        /// </summary>
        private readonly IReadOnlyCollection<IReadOnlyProvider> providers;
        private readonly IValuesToObjectTreeConverter valuesToObjectTreeConverter;
        private readonly ISubscribersManager subscribersManager;

        public Settings(
            IKeyBuilder keyBuilder,
            IReadOnlyCollection<IReadOnlyProvider> providers,
            IValuesToObjectTreeConverter valuesToObjectTreeConverter,
            ISubscribersManager subscribersManager
        )
        {
            // Enumerable.Count throws ArgumentNullException on a null source, so a null providers
            // collection fails here, before any field is assigned.
            ideaLogger.LogTrace("Constructing settings with {Count} providers", providers.Count());
            this.keyBuilder = keyBuilder;
            this.providers = providers;
            this.valuesToObjectTreeConverter = valuesToObjectTreeConverter;
            this.subscribersManager = subscribersManager;
        }

        /// <summary>
        /// Resolves the path to keys and fills them provider by provider. For example, with keys a,
        /// b and c, if the first provider returns values for a and b, the second is asked only for
        /// c. If no provider supplies c, MissingKeysException is thrown and nothing is converted.
        /// </summary>
        public T Fetch<T>(Expression<Func<TRoot, T>> callChain)
        {
            using (ideaLogger.PushOperation("Fetch()"))
            {
                string callChainString = callChain.ToString();
                using (ideaLogger.PushProperty("CallChain", callChainString))
                {
                    ideaLogger.LogTrace("Fetching keys from call chain {CallChain}", callChainString);
                    // Keys are held in a SortedDictionary, so later enumeration of its Values
                    // follows key order, which is the order the converter relies on.
                    SortedDictionary<KeyWithType, object?> keyTypesWithValues = keyBuilder
                        .BuildKeyTypes(callChain)
                        .CreateSortedDictionaryGivenKeys();

                    ideaLogger.LogTrace("Fetching settings from {Count} providers", providers.Count());
                    foreach (IReadOnlyProvider provider in providers)
                    {
                        // This is recomputed on every pass, so each provider receives only the
                        // keys still unresolved after the providers before it.
                        SortedSet<KeyWithType> currentProviderKeys = keyTypesWithValues
                            .GetKeysWithNoValues();
                        ideaLogger.LogTrace(
                            "Fetching {Count} settings from provider {Type}",
                            currentProviderKeys.Count,
                            provider.GetType().Name
                        );

                        // The returned list is read by position against the sorted order of
                        // currentProviderKeys. If the list is shorter, Zip drops the trailing
                        // keys, and any extra values are ignored.
                        List<object?> fetchedValues = provider.Fetch(currentProviderKeys);

                        // Zip is lazy, so this sequence is enumerated twice: once by the log count
                        // below and once by the merge. Both passes read the same unchanged key set
                        // and list.
                        IEnumerable<KeyValuePair<KeyWithType, object?>> obtainedValues = currentProviderKeys
                            .Zip(fetchedValues, (key, value) => new KeyValuePair<KeyWithType, object?>(key, value));
                        ideaLogger.LogTrace(
                            "Obtained {Count} values from provider {Type}",
                            obtainedValues.Where(pair => !(pair.Value is default(object))).Count(),
                            provider.GetType().Name
                        );

                        keyTypesWithValues.AddMissingValuesFrom(obtainedValues);

                        // Leaves the loop early once no key is still null, so the remaining
                        // providers are never called.
                        if (keyTypesWithValues.Any(pair => pair.Value is default(object)) is false)
                        {
                            ideaLogger.LogTrace("There are no more keys without values, successfully fetched all required values");
                            break;
                        }
                    }

                    // A key still null after every provider aborts the fetch, so a null value can
                    // never reach the converter.
                    EnsureValuesWereFetchedForAllKeys(keyTypesWithValues);

                    ideaLogger.LogTrace("Converting {Count} loaded values to {Type}", keyTypesWithValues.Values.Count, typeof(T).Name);
                    // Only the values are passed, not their keys, so the converter depends
                    // entirely on their sorted order.
                    T objectFetched = this.valuesToObjectTreeConverter.Convert<T>(keyTypesWithValues.Values);

                    ideaLogger.LogTrace("Successfully fetched type {Type}", typeof(T).Name);
                    return objectFetched;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as Fetch, but awaits each provider in sequence, never in
        /// parallel, and passes the cancellation token to every provider call.
        /// </summary>
        public async Task<T> FetchAsync<T>(Expression<Func<TRoot, T>> callChain, CancellationToken cancellationToken = default)
        {
            using (ideaLogger.PushOperation("FetchAsync()"))
            {
                string callChainString = callChain.ToString();
                using (ideaLogger.PushProperty("CallChain", callChainString))
                {
                    ideaLogger.LogTrace("Fetching keys from call chain {CallChain}", callChainString);
                    SortedSet<KeyWithType> keyTypes = keyBuilder.BuildKeyTypes(callChain);
                    SortedDictionary<KeyWithType, object?> keyTypesWithValues = keyTypes.CreateSortedDictionaryGivenKeys();

                    ideaLogger.LogTrace("Fetching settings from {Count} providers", providers.Count());
                    foreach (IReadOnlyProvider provider in providers)
                    {
                        SortedSet<KeyWithType> currentProviderKeys = keyTypesWithValues
                            .GetKeysWithNoValues();
                        ideaLogger.LogTrace(
                            "Fetching {Count} settings from provider {Type}",
                            currentProviderKeys.Count,
                            provider.GetType().Name
                        );

                        List<object?> fetchedValues = await provider.FetchAsync(currentProviderKeys, cancellationToken);

                        IEnumerable<KeyValuePair<KeyWithType, object?>> obtainedValues = currentProviderKeys
                            .Zip(fetchedValues, (key, value) => new KeyValuePair<KeyWithType, object?>(key, value));
                        ideaLogger.LogTrace(
                            "Obtained {Count} values from provider {Type}",
                            obtainedValues.Where(pair => !(pair.Value is default(object))).Count(),
                            provider.GetType().Name
                        );

                        keyTypesWithValues.AddMissingValuesFrom(obtainedValues);

                        if (keyTypesWithValues.Any(pair => pair.Value is default(object)) is false)
                        {
                            ideaLogger.LogTrace("There are no more keys without values, successfully fetched all required values");
                            break;
                        }
                    }

                    EnsureValuesWereFetchedForAllKeys(keyTypesWithValues);

                    ideaLogger.LogTrace("Converting {Count} loaded values to {Type}", keyTypesWithValues.Values.Count, typeof(T).Name);
                    T objectFetched = this.valuesToObjectTreeConverter.Convert<T>(keyTypesWithValues.Values);

                    ideaLogger.LogTrace("Successfully fetched type {Type}", typeof(T).Name);
                    return objectFetched;
                }
            }
        }

        /// <summary>
        /// Runs the same provider loop as FetchAsync, but returns a bool instead of throwing and
        /// converts nothing. With zero providers it returns false even for an empty key set. With
        /// an empty key set and at least one provider, the first pass finds nothing missing and
        /// returns true.
        /// </summary>
        public async Task<bool> ExistsAsync<T>(Expression<Func<TRoot, T>> callChain, CancellationToken cancellationToken = default)
        {
            using (ideaLogger.PushOperation("ExistsAsync()"))
            {
                string callChainString = callChain.ToString();
                using (ideaLogger.PushProperty("CallChain", callChainString))
                {
                    ideaLogger.LogTrace("Fetching keys from call chain {CallChain}", callChainString);
                    SortedSet<KeyWithType> keyTypes = keyBuilder.BuildKeyTypes(callChain);
                    SortedDictionary<KeyWithType, object?> keyTypesWithValues = keyTypes.CreateSortedDictionaryGivenKeys();

                    ideaLogger.LogTrace("Fetching settings from {Count} providers", providers.Count());
                    foreach (IReadOnlyProvider provider in providers)
                    {
                        SortedSet<KeyWithType> currentProviderKeys = keyTypesWithValues
                            .GetKeysWithNoValues();
                        ideaLogger.LogTrace(
                            "Fetching {Count} settings from provider {Type}",
                            currentProviderKeys.Count,
                            provider.GetType().Name
                        );

                        List<object?> fetchedValues = await provider.FetchAsync(currentProviderKeys, cancellationToken);

                        IEnumerable<KeyValuePair<KeyWithType, object?>> obtainedValues = currentProviderKeys
                            .Zip(fetchedValues, (key, value) => new KeyValuePair<KeyWithType, object?>(key, value));
                        ideaLogger.LogTrace(
                            "Obtained {Count} values from provider {Type}",
                            obtainedValues.Where(pair => !(pair.Value is default(object))).Count(),
                            provider.GetType().Name
                        );

                        keyTypesWithValues.AddMissingValuesFrom(obtainedValues);

                        if (keyTypesWithValues.Any(pair => pair.Value is default(object)) is false)
                        {
                            ideaLogger.LogTrace("No setting items missing");
                            // Returns as soon as every key has a value, so later providers are not
                            // queried, just as in the fetch loop.
                            return true;
                        }
                    }

                    ideaLogger.LogTrace("There are some missing setting items");
                    return false;
                }
            }
        }

        /// <summary>
        /// Uses untyped keys from BuildKeys rather than the typed keys used for reading. The
        /// flattened values are paired with these keys in sorted order.
        /// </summary>
        private SortedDictionary<Key, object?> WriteInternal<T>(Expression<Func<TRoot, T>> callChain, object? objectToSave)
        {
            ideaLogger.LogDebug("Fetching keys from callChain path {CallChain}", callChain.ToString());
            SortedSet<Key> keys = keyBuilder.BuildKeys(callChain);

            ideaLogger.LogDebug("Writing settings {Type}: {Value}", typeof(T).Name, objectToSave.ToString());
            ideaLogger.LogTrace("Converting values for storage");
            // ConvertBack must yield values in the same order as the sorted keys;
            // KeysAndValuesToDictionary pairs them strictly by position.
            IEnumerable<object?> values = valuesToObjectTreeConverter.ConvertBack(objectToSave!);

            ideaLogger.LogTrace("Converting value to a single collection");
            return KeysAndValuesToDictionary(keys, values);
        }

        /// <summary>
        /// Pairs keys and values by position and stops at the shorter sequence. For example, keys
        /// {a, b, c} with values [1, 2] give {a: 1, b: 2}, and c is left out rather than set to
        /// null.
        /// </summary>
        private static SortedDictionary<TKey, TValue?> KeysAndValuesToDictionary<TKey, TValue>(SortedSet<TKey> keys, IEnumerable<TValue?> values)
            where TKey : notnull
        {
            SortedDictionary<TKey, TValue?> result = new SortedDictionary<TKey, TValue?>();
            foreach ((TKey key, TValue? value) in keys.Zip(values, (key, value) => (key, value)))
            {
                // The indexer is used instead of Add, so a repeated key would overwrite rather
                // than throw.
                result[key] = value;
            }

            return result;
        }

        /// <summary>
        /// Writes every key under the path. Subscribers hear of the change only after the provider
        /// write has returned, so a failing write notifies no one.
        /// </summary>
        public void Write<T>(
            Expression<Func<TRoot, T>> callChain,
            T objectToSave,
            IWriteOnlyProvider provider,
            bool notifySubscribers = true
        )
        {
            ideaLogger.LogDebug("Writting keys from callChain path {CallChain}", callChain.ToString());
            SortedDictionary<Key, object?> settingsToSave = WriteInternal(callChain, objectToSave);

            ideaLogger.LogTrace("Writing settings into provider {Type}", provider.GetType().Name);
            provider.Write(settingsToSave);

            if (notifySubscribers)
            {
                // Passes exactly the keys that were written, together with the provider that
                // received them.
                this.subscribersManager.Trigger(settingsToSave.Keys, provider);
            }

            ideaLogger.LogTrace("Settings were successfully written");
        }

        /// <summary>
        /// Flattens the object as though it were the whole root, then keeps only the entries whose
        /// key equals one in the given set. Requested keys that the object does not produce are
        /// simply not written. Unlike the path-based overload, this one always notifies
        /// subscribers.
        /// </summary>
        public void Write<T>(SortedSet<Key> keys, object? toSave, IWriteOnlyProvider provider)
        {
            // The identity path with a cast means the keys cover the whole TRoot tree, so toSave
            // is expected to have the shape of the root.
            SortedDictionary<Key, object?> settingsToSave = WriteInternal((TRoot root) => (T)(object)root, toSave)
                .Where(pair => keys.Any(x => x.Equals(pair.Key)))
                .ToSortedDictionary<Key, object?>();

            ideaLogger.LogTrace("Writing settings into provider {Type}", provider.GetType().Name);
            provider.Write(settingsToSave);

            this.subscribersManager.Trigger(settingsToSave.Keys, provider);

            ideaLogger.LogTrace("Settings were successfully written");
        }

        /// <summary>
        /// The asynchronous form of the path-based Write. Subscribers are triggered only after the
        /// awaited write has completed.
        /// </summary>
        public async Task WriteAsync<T>(
            Expression<Func<TRoot, T>> callChain,
            T objectToSave,
            IWriteOnlyProvider provider,
            CancellationToken cancellationToken = default,
            bool notifySubscribers = true
        )
        {
            ideaLogger.LogDebug("Writting keys from callChain path {CallChain}", callChain.ToString());
            SortedDictionary<Key, object?> settingsToSave = WriteInternal(callChain, objectToSave);

            ideaLogger.LogTrace("Writing settings into provider {Type}", provider.GetType().Name);
            await provider.WriteAsync(settingsToSave, cancellationToken);

            if (notifySubscribers)
            {
                this.subscribersManager.Trigger(settingsToSave.Keys, provider);
            }

            ideaLogger.LogTrace("Settings were successfully written");
        }

        /// <summary>
        /// Writes to settings taken from toSave object to the given provider.
        /// </summary>
        /// <param name="keys">The collection of setting keys.</param>
        /// <param name="toSave">The object settings will be taken from.</param>
        /// <param name="provider">The provider the settings will be written to.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public async Task WriteAsync(SortedSet<Key> keys, object? toSave, IWriteOnlyProvider provider, CancellationToken cancellationToken = default)
        {
            ideaLogger.LogDebug("Writing settings for Keys");
            // Here T is inferred as TRoot, so the keys come from the full root tree before being
            // filtered down to the requested set.
            SortedDictionary<Key, object?> settingsToSave = WriteInternal((TRoot root) => root, toSave);
            SortedDictionary<Key, object?> itemsToWrite = settingsToSave
                .Where(pair => keys.Any(x => x.Equals(pair.Key)))
                .ToSortedDictionary<Key, object?>();

            ideaLogger.LogTrace("Writing {Count} settings values into provider {Type}", itemsToWrite.Count, provider.GetType().Name);
            await provider.WriteAsync(itemsToWrite, cancellationToken);

            // Triggered even when no item passed the filter, with an empty key set.
            this.subscribersManager.Trigger(itemsToWrite.Keys, provider);

            ideaLogger.LogTrace("Settings were successfully written");
        }

        public void Subscribe<T>(Expression<Func<TRoot, T>> callChain, Action action, object? subscriptionId = null)
        {
            // The subscription logic and its keying by subscriptionId live in the subscribers
            // manager; this class only forwards the call.
            this.subscribersManager.Subscribe(callChain, action, subscriptionId);
        }

        public void Unsubscribe(object subscriptionId)
        {
            this.subscribersManager.Unsubscribe(subscriptionId);
        }

        public TProvider GetProvider<TProvider>() where TProvider : IReadOnlyProvider
        {
            // Matches the exact runtime type only, so a subclass of TProvider is not found. Single
            // throws InvalidOperationException when no provider matches or when more than one
            // does.
            return (TProvider)providers.Single(provider => provider.GetType() == typeof(TProvider));
        }

        private void EnsureValuesWereFetchedForAllKeys(SortedDictionary<KeyWithType, object?> keyTypesWithValues)
        {
            // A null value means no provider supplied that key, because the fetch loops treat null
            // as missing.
            if (keyTypesWithValues.Values.Any(value => value is null))
            {
                var keysWithNoValues = keyTypesWithValues
                    .Where(x => x.Value is null)
                    .Select(x => x.Key.Key);
                string missingKeysString = string.Join(", ", keysWithNoValues);
                ideaLogger.LogDebug("The value could not be fecthed for the following keys: {Keys}", missingKeysString);
                throw new MissingKeysException($"Keys {missingKeysString} were not found in any settings provider.");
            }
        }
    }
}
