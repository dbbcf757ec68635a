/*
 * Keeps user settings in user_settings.json, in the SYNELIN folder under roaming application data.
 * Each call is delegated to a FileProvider, after first setting that provider's Path to this file.
 * The Path is overwritten on every call, so the injected instance always ends up pointing here.
 * After each write, a logo entry is also copied to the separate PNG file from CustomerLogoHelpers.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PrideZa.Diagnostics;
using PrideZa.SharedSettings.Helpers;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Providers;

public class WindowsUserProvider : IProvider
{
    private readonly FileProvider fileProvider;

    /// <summary>
    /// This path uses roaming ApplicationData, whereas CustomerLogoHelpers places the logo file
    /// under LocalApplicationData.
    /// </summary>
    private readonly string userSettingsFilePath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "SYNELIN",
        "user_settings.json");
    
    /// <summary>
    /// The key text matches GeneralSettings.Customization.Localization.Logo at version 1. It
    /// becomes a Key through the implicit string conversion when used for lookup.
    /// </summary>
    private const string LogoSettingKey = "Customization/Localization/Logo@01";

    private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("sharedsettings.windowsuserprovider");

    public WindowsUserProvider(FileProvider fileProvider)
    {
        this.fileProvider = fileProvider;
    }

    public List<object> Fetch(SortedSet<KeyWithType> keys)
    {
        // Path must be set before delegating, otherwise FileProvider would read whatever file it
        // last pointed at.
        fileProvider.Path = userSettingsFilePath;
        return fileProvider.Fetch(keys);
    }

    public Task<List<object>> FetchAsync(SortedSet<KeyWithType> keys, CancellationToken cancellationToken = default)
    {
        ideaLogger.LogDebug("{Provider} fetching async settings items {Count} from {Path}", nameof(WindowsUserProvider), keys.Count, userSettingsFilePath);

        fileProvider.Path = userSettingsFilePath;
        ideaLogger.LogDebug("Calling FileProvider to fetch async Setting items from {Path}", userSettingsFilePath);
        return fileProvider.FetchAsync(keys, cancellationToken);
    }

    public SortedDictionary<Key, object> FetchAll()
    {
        ideaLogger.LogDebug("{Provider} fetching all settings items from {Path}", nameof(WindowsUserProvider), userSettingsFilePath);

        fileProvider.Path = userSettingsFilePath;        
        ideaLogger.LogDebug("Calling FileProvider to fetch async Setting items from {Path}", userSettingsFilePath);
        return fileProvider.FetchAll();
    }

    public async Task<SortedDictionary<Key, object>> FetchAllAsync(CancellationToken cancellationToken = default)
    {
        ideaLogger.LogDebug("{Provider} fetching all settings items from {Path}", nameof(WindowsUserProvider), userSettingsFilePath);

        fileProvider.Path = userSettingsFilePath;
        ideaLogger.LogDebug("Calling FileProvider to fetch async Setting items from {Path}", userSettingsFilePath);
        return await fileProvider.FetchAllAsync(cancellationToken);
    }

    public void Write(SortedDictionary<Key, object> items)
    {
        fileProvider.Path = userSettingsFilePath;
        fileProvider.Write(items);
        // The logo copy runs only after the JSON write returns. If that write throws, no logo file
        // is written.
        SaveCustomerLogoToObsoleteLocationIfNeeded(items);
    }

    public async Task WriteAsync(SortedDictionary<Key, object> items, CancellationToken cancellationToken = default)
    {
        ideaLogger.LogDebug("{Provider} writing async settings items {Count} by FileProvider to file on {Path}", nameof(WindowsUserProvider), items.Count, userSettingsFilePath);

        fileProvider.Path = userSettingsFilePath;
        ideaLogger.LogDebug("Calling FileProvider to write async Setting items from {Path}", userSettingsFilePath);
        // The JSON write is awaited before the logo is copied, so the ordering matches the
        // synchronous Write.
        await fileProvider.WriteAsync(items, cancellationToken);
        SaveCustomerLogoToObsoleteLocationIfNeeded(items);
    }
    
    /// <summary>
    /// The string constant converts to a Key, and the lookup uses Key.CompareTo, so an entry at
    /// this path with any version matches. A value that is not a byte array makes the cast throw
    /// after the JSON file has been written.
    /// </summary>
    private static void SaveCustomerLogoToObsoleteLocationIfNeeded(SortedDictionary<Key, object> items)
    {
        if (!items.TryGetValue(LogoSettingKey, out object? logo))
        {
            return;
        }
        
        // save logo also to separate file on obsolete location
        byte[] logoData = (byte[])logo;
        using FileStream file = new FileStream(CustomerLogoHelpers.GetCustomerLogoFilePath(), FileMode.Create, FileAccess.Write);
        // FileMode.Create truncates any existing file, so afterwards it holds exactly the new logo
        // bytes.
        file.Write(logoData, 0, logoData.Length);
    }
}
