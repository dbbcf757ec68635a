using PrideZa.SharedSettings.Services;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Instances for accessing the shared settings.
/// The differences are in the target of the writing.
/// </summary>
public interface ISharedSettingsProvider
{
    /// <summary>
    /// Gets the settings accessor for a specific provider.
    /// </summary>
    /// <typeparam name="TRoot">Type of the root to read.</typeparam>
    /// <typeparam name="TProvider">Provider type to initialize read and write provider.</typeparam>
    /// <returns>Intialized instance of read and write provider in <see cref="Settings{TRoot}"/>.</returns>
    ISettings<TRoot> GetSettingsAccessor<TRoot, TProvider>() where TRoot : IRoot, new()
         where TProvider : class, IReadOnlyProvider;

    /// <summary>
    /// Gets the settings accessor for a specific providers.
    /// </summary>
    /// <typeparam name="TRoot">Type of the root to read.</typeparam>
    /// <typeparam name="TProvider1">Provider type to initialize read provider.</typeparam>
    /// <typeparam name="TProvider2">Provider type to initialize write provider.</typeparam>
    /// <returns>Intialized instance of read and write provider in <see cref="Settings{TRoot}"/>.</returns>
    ISettings<TRoot> GetSettingsAccessor<TRoot, TProvider1, TProvider2>() where TRoot : IRoot, new()
         where TProvider1 : class, IReadOnlyProvider
         where TProvider2 : class, IReadOnlyProvider;

    /// <summary>
    /// Gets the settings accessor for a specific providers.
    /// </summary>
    /// <typeparam name="TRoot">Type of the root to read.</typeparam>
    /// <typeparam name="TProvider1">Provider type to initialize read provider.</typeparam>
    /// <typeparam name="TProvider2">Provider type to initialize write provider.</typeparam>
    /// <typeparam name="TProvider3">Provider type to initialize write providers.</typeparam>
    /// <returns>Intialized instance of read and write provider in <see cref="ISettings{TRoot}"/>.</returns>
    ISettings<TRoot> GetSettingsAccessor<TRoot, TProvider1, TProvider2, TProvider3>() where TRoot : IRoot, new()
         where TProvider1 : class, IReadOnlyProvider
         where TProvider2 : class, IReadOnlyProvider
         where TProvider3 : class, IReadOnlyProvider;

    /// <summary>
    /// Gets the <see cref="InMemoryProvider"/>, which is mainly used for copying data because it can store different types in the same provider.
    /// </summary>
    /// <returns>In-memory provider.</returns>
    InMemoryProvider GetInMemoryProvider();

    /// <summary>
    /// Gets the migration service for the provided data root.
    /// </summary>
    /// <typeparam name="TRoot">Root object implementing <see cref="IRoot"/> interface for which to get migration service.</typeparam>
    /// <returns>Migration service for the <typeparamref name="TRoot"/>.</returns>
    IMigrationService<TRoot> GetMigrationService<TRoot>() where TRoot : IRoot, new();
}
