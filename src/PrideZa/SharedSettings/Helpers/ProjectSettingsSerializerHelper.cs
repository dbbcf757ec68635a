/*
 * Serializes and deserializes project-settings dictionaries and builds the key set of a settings
 * root. It does this with a key builder and JSON serializer taken from a private, short-lived
 * service container that holds the given JSON converters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CI;
using PrideZa.SharedSettings.Converters;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Services;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace PrideZa.SharedSettings.Helpers;

public class ProjectSettingsSerializerHelper
{
	private readonly IKeyBuilder keyBuilder;

	private readonly ISerializerService serializerService;

	/// <summary>
	/// A thread-safe map of string keys to lazily built sorted key sets; nothing in this class
	/// reads or writes it.
	/// </summary>
	public ConcurrentDictionary<string, Lazy<SortedSet<KeyWithType>>> Dictionary { get; set; } = new ConcurrentDictionary<string, Lazy<SortedSet<KeyWithType>>>();

	public ProjectSettingsSerializerHelper(params JsonConverter[] jsonConverters)
	{
		ServiceCollection serviceCollection = new ServiceCollection();
		// Each converter is added under the static type `JsonConverter`, so the serializer
		// services can receive them as a `JsonConverter` collection.
		jsonConverters.ForEach(delegate(JsonConverter converter)
		{
			serviceCollection.AddSingleton(converter);
		});
		serviceCollection.AddTransient<IConvertersProvider, ConvertersProvider>().AddTransient<IKeyBuilder, KeyBuilder>().AddTransient<ISerializerService, JsonSerializerService>();
		// The container is disposed right after resolving; the two resolved services are kept in
		// fields and used after that.
		using (ServiceProvider serviceProvider = serviceCollection.BuildServiceProvider())
		{
			keyBuilder = serviceProvider.GetRequiredService<IKeyBuilder>();
			serializerService = serviceProvider.GetRequiredService<ISerializerService>();
		}
	}

	public Dictionary<Key, object> Deserialize(string fileContent, SortedSet<KeyWithType> projectSettingsKeys)
	{
		// When keys are supplied, the key-guided deserializer overload is used; with `null`, the
		// overload without keys is used. Entries with `null` values are dropped. `ToDictionary`
		// throws if the serializer yields the same key twice.
		return ((projectSettingsKeys != null) ? serializerService.Deserialize(fileContent, projectSettingsKeys, (Key key, object val) => new KeyValuePair<Key, object>(key, val)) : serializerService.Deserialize(fileContent, (Key key, object val) => new KeyValuePair<Key, object>(key, val))).Where((KeyValuePair<Key, object> settingsItem) => settingsItem.Value != null).ToDictionary((KeyValuePair<Key, object> x) => x.Key, (KeyValuePair<Key, object> y) => y.Value);
	}

	public string Serialize(Dictionary<Key, object> projectSettings)
	{
		// Copying into a `SortedDictionary` orders entries by `Key`'s comparer, so equal
		// dictionaries serialize in the same order. A `null` input is serialized as an empty map.
		return serializerService.Serialize(new SortedDictionary<Key, object>(projectSettings ?? new Dictionary<Key, object>()));
	}

	public SortedSet<KeyWithType> GetKeys<TRoot>() where TRoot : IRoot, new()
	{
		// The identity selector asks for the keys of the whole `TRoot` tree rather than of one
		// branch.
		return keyBuilder.BuildKeyTypes((TRoot root) => root);
	}
}
