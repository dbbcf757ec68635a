using PrideZa.Diagnostics;
using PrideZa.SharedSettings.Extensions;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PrideZa.SharedSettings.Providers
{
    /// <inheritdoc/>
    /// <summary>
    /// Provider using the text file to fetch and write setting's data. Content of the file is formated using Json.
    /// File path is provided over the Path attribute.
    /// </summary>
    public class FileProvider : IProvider
    {
        /// <summary>
        /// Stores all settings as one flat JSON object keyed by full key strings. A missing file
        /// reads as empty. An undeserializable file is backed up and reset; an IO failure, such as
        /// the file held by another writer, is thrown and leaves the file as it is.
        /// </summary>
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("sharedsettings.fileprovider");
        private readonly ISerializerService serializerService;

        /// <summary>
        /// Path to the text file in which data are stored at.
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serializerService">Service serializing/deserializing data to/from the file.</param>
        public FileProvider(ISerializerService serializerService)
        {
            this.serializerService = serializerService;
        }

        /// <inheritdoc />
        /// 
        ///<example>
        /// The data under settings keys are written in the text file as:
        ///<code> 
        /// {
        ///   "@Root.DisplayElements.Assemblies": [1,2,3,4],
        ///   "@Root.DisplayElements.Joints.Limits": [100,100]
        /// }</code>
        /// Where "@Root" determines the SettingsRootType, "DisplayElements" and "Assemblies" are property names on level 1 and 2.
        /// 
        /// The Read() method returns a list of values assigned to the given keys. If any key from a set of the given keys is not
        /// found in the json text file the corresponding position in the output list is null.
        /// 
        /// Reading the text file is locked to the minimum as json content is immediately deserialized to a
        /// dictionary containig keys and objects deserialized to the proper types. Then the method waits until
        /// the dictionary content is enumerated and a list with the corresponding key values is returned.
        ///</example>
        public List<object> Fetch(SortedSet<KeyWithType> keys)
        {
            try
            {
                // The whole file is read on every fetch. There is no caching, so external edits
                // are seen immediately.
                var json = File.ReadAllText(Path);

                return serializerService.Deserialize(json, keys, (key, value) => value).ToList();
            }
            catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
            {
                // A missing file or directory is a normal first-run case. It returns one null per
                // key so positions still match the key set, and no backup is made.
                return Enumerable.Repeat<object>(null, keys.Count).ToList();
            }
            catch (Exception e) when (e is not IOException)
            {
                // Any other failure, such as bad JSON or a type mismatch, backs up the file and
                // resets it to an empty object. The caller sees every key as missing.
                // PerformBackup can itself throw out of this handler.
                PerformBackup(e);
                return Enumerable.Repeat<object>(null, keys.Count).ToList();
            }
        }

        /// <inheritdoc />
        /// 
        /// <example>
        /// The data under settings keys are written in the text file as:
        ///<code> 
        /// {
        ///   "@Root.DisplayElements.Assemblies": [1,2,3,4],
        ///   "@Root.DisplayElements.Joints.Limits": [100,100]
        /// }</code>
        /// Where "@Root" determines the SettingsRootType, "DisplayElements" and "Assemblies" are property names on level 1 and 2.
        /// 
        /// Reading the text file is locked to the minimum as json content is immediately deserialized to a
        /// dictionary containig keys and objects deserialized to the proper types. Then the method waits until
        /// the dictionary content is enumerated and a list with the corresponding key values is returned.
        ///</example>
        public async Task<List<object>> FetchAsync(SortedSet<KeyWithType> keys, CancellationToken cancellationToken = default)
        {
            ideaLogger.LogDebug("{Provider} fetching async settings items {Count}", nameof(FileProvider), keys.Count);
            try
            {
                var json = await File.ReadAllTextAsync(Path, cancellationToken);
                var ret = serializerService.Deserialize(json, keys, (key, value) => value).ToList();
                ideaLogger.LogDebug("{Provider} return deserialized items from file and readed {Count} items", nameof(FileProvider), ret.Count);
                return ret;
            }
            catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
            {
                ideaLogger.LogInformation("Cannot find settings file, returning empty list");
                // Keeps the result the same length as the key set so callers can zip values with
                // keys by position.
                return Enumerable.Repeat<object>(null, keys.Count).ToList();
            }
            catch (Exception e) when (e is not OperationCanceledException and not IOException)
            {
                ideaLogger.LogInformation("Failed to read the settings from the file, backup is performed, return empty list", exception: e);
                PerformBackup(e);
                return Enumerable.Repeat<object>(null, keys.Count).ToList();
            }
        }

        /// <inheritdoc />
        /// 
        /// <example>
        /// The data under settings keys are written in the text file as:
        ///<code> 
        /// {
        ///   "@Root.DisplayElements.Assemblies": [1,2,3,4],
        ///   "@Root.DisplayElements.Joints.Limits": [100,100]
        /// }</code>
        /// Where "@Root" determines the SettingsRootType, "DisplayElements" and "Assemblies" are property names on level 1 and 2.
        /// 
        /// The Fetch() method returns a dictionary of keys to which the saved data are assigned. If the text file is set,
        /// it is successfully read and the data is successfully deserialized to the proper types. If this is not the case
        /// an empty dictionary is returned.
        /// 
        /// Reading the text file is locked to the minimum as json content is immediately deserialized to a
        /// dictionary containig keys and objects deserialized to the proper types. Then the method waits until
        /// the dictionary content is enumerated and a list with the corresponding key values is returned.
        ///</example>
        public SortedDictionary<Key, object> FetchAll()
        {
            try
            {
                var json = File.ReadAllText(Path);
                return serializerService
                    .Deserialize<KeyValuePair<Key, object>>(json, (key, value) => new KeyValuePair<Key, object>(key, value))
                    .ToSortedDictionary();
            }
            catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
            {
                // No file means nothing is stored yet, so an empty dictionary is returned and no
                // backup is made.
                return new SortedDictionary<Key, object>();
            }
            catch (Exception e) when (e is not IOException)
            {
                PerformBackup(e);
                return new SortedDictionary<Key, object>();
            }
        }

        /// <inheritdoc />
        /// 
        /// <example>
        /// The data under settings keys are written in the text file as:
        ///<code> 
        /// {
        ///   "@Root.DisplayElements.Assemblies": [1,2,3,4],
        ///   "@Root.DisplayElements.Joints.Limits": [100,100]
        /// }</code>
        /// Where "@Root" determines the SettingsRootType, "DisplayElements" and "Assemblies" are property names on level 1 and 2.
        /// 
        /// The Fetch() method returns a dictionary of keys to which the saved data are assigned. If the text file is set,
        /// it is successfully read and the data is successfully deserialized to the proper types. If this is not the case
        /// an empty dictionary is returned.
        /// 
        /// Reading the text file is locked to the minimum as json content is immediately deserialized to a
        /// dictionary containig keys and objects deserialized to the proper types. Then the method waits until
        /// the dictionary content is enumerated and a list with the corresponding key values is returned.
        ///</example>
        public async Task<SortedDictionary<Key, object>> FetchAllAsync(CancellationToken cancellationToken = default)
        {
            ideaLogger.LogDebug("{Provider} fetching all settings items", nameof(FileProvider));
            try
            {
                var json = await File.ReadAllTextAsync(Path, cancellationToken);
                var res =  serializerService.Deserialize<KeyValuePair<Key, object>>(
                        json,
                        (key, value) => new KeyValuePair<Key, object>(key, value)).ToSortedDictionary();
                ideaLogger.LogDebug("{Provider} return deserialized items from file and readed {Count} items", nameof(FileProvider), res.Count);
                return res;
            }
            catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
            {
                ideaLogger.LogInformation("File or directory wasn't found from which the settings should be read, return empty list", exception: ex);
                return new SortedDictionary<Key, object>();
            }
            catch (Exception e) when (e is not OperationCanceledException and not IOException)
            {
                ideaLogger.LogError("Failed to read the settings from the file, backup is performed, return empty list",exception: e);
                PerformBackup(e);
                return new SortedDictionary<Key, object>();
            }
        }

        /// <inheritdoc />
        ///
        ///<example>
        /// After calling the Write() method on an empty text file the data are stored as:
        ///<code>
        /// {
        ///   "@Root.DisplayElements.Visibility": false,
        /// }</code>
        /// </example>
        /// 
        /// <exception cref="IOException">File provided by settings provider is locked by the another
        /// application to which methods calling Write() try to write.</exception>
        public void Write(SortedDictionary<Key, object> items)
        {
            // Merging into the existing JSON preserves keys that are not in items. Only the given
            // keys are replaced or added.
            string content;
            try
            {
                var json = File.ReadAllText(Path);
                content = serializerService.Serialize(json, items);
            }
            catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
            {
                // No existing file means the new content is just the given items.
                content = serializerService.Serialize(items);
            }
            catch (Exception e) when (e is not IOException)
            {
                // If the existing content can't be merged, it is backed up and replaced with only
                // the new items, so previously stored keys are lost from the live file.
                PerformBackup(e);
                content = serializerService.Serialize(items);
            }

            // The directory is created only now, so a missing folder doesn't fail the write.
            // Reading and writing are not atomic together, so concurrent writers can lose each
            // other's changes.
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
            File.WriteAllText(Path, content);
        }

        /// <inheritdoc />
        ///
        ///<example>
        /// After calling the Write() method on an empty text file the data are stored as:
        ///<code>
        /// {
        ///   "@Root.DisplayElements.Visibility": false,
        /// }</code>
        /// </example>
        public async Task WriteAsync(SortedDictionary<Key, object> items, CancellationToken cancellationToken = default)
        {
            string content;
            try
            {
                ideaLogger.LogDebug("{Provider} trying to write settings items {Count} saved on {Path}",nameof(FileProvider), items.Count, Path);
                // Cancellation during the read raises OperationCanceledException, which
                // propagates to the caller and leaves the file untouched.
                var json = await File.ReadAllTextAsync(Path, cancellationToken);
                ideaLogger.LogDebug("Already stored file content at {Path}", Path);
                content = serializerService.Serialize(json, items);
                ideaLogger.LogDebug("File content serialized with {Count} to Json", items.Count);
            }
            catch (Exception ex) when (ex is FileNotFoundException or DirectoryNotFoundException)
            {
                ideaLogger.LogInformation("File or directory wasn't found into which the settings should be written", exception: ex);
                content = serializerService.Serialize(items);
            }
            catch (Exception e) when (e is not OperationCanceledException and not IOException)
            {
                ideaLogger.LogInformation("Failed to read the settings from the file or serialized content with new settings items, backup is performed, return serialized list of new setting items", exception: e);
                PerformBackup(e);
                content = serializerService.Serialize(items);
            }

            ideaLogger.LogDebug("Creating folder {Path} if it doesn't exist", Path);
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Path));
            ideaLogger.LogDebug("Writing Json content to {Path}", Path);
            await File.WriteAllTextAsync(Path, content, cancellationToken);
        }

        /// <summary>
        /// Overwrites any earlier .backup file, so only the latest corrupt content is kept.
        /// Resetting to "{}" makes the next read succeed as empty instead of failing again.
        /// </summary>
        private void PerformBackup(Exception exceptionToLog)
        {
            var backupPath = Path + ".backup";
            ideaLogger.LogWarning("Read and deserialization of JSON file {Path} failed; trying to create a backup file {BackupPath}", exceptionToLog, Path, backupPath);
            // If the file itself can't be read, for example because it is locked, this copy or the
            // following write can throw and leave the original untouched.
            File.Copy(Path, backupPath, true);
            File.WriteAllText(Path, "{}");
            ideaLogger.LogInformation("Succesfully created the backup file {BackupPath}", backupPath);
        }
    }
}
