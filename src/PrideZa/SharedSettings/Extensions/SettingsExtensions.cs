/*
 * Copies the merged view of every provider of an accessor into that accessor's `InMemoryProvider`,
 * in a synchronous and an asynchronous form.
 */
using System;
using System.Threading.Tasks;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;

namespace PrideZa.SharedSettings.Extensions;

public static class SettingsExtensions
{
	public static ISettings<TRoot> WriteAllSettingsToInMemoryProvider<TRoot>(this ISettings<TRoot> settings) where TRoot : IRoot, new()
	{
		// The identity selector makes `Fetch` return the whole root object as merged from the
		// accessor's providers, not a single branch.
		TRoot mergedRoot = settings.Fetch((TRoot root) => root);
		InMemoryProvider provider = settings.GetProvider<InMemoryProvider>();
		// Writing with the identity selector stores the entire root into the in-memory provider
		// only, not into the other providers.
		settings.Write((TRoot root) => root, mergedRoot, provider);
		return settings;
	}

	public static async Task WriteAllSettingsToInMemoryProviderAsync<TRoot>(this ISettings<TRoot> settings, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) where TRoot : IRoot, new()
	{
		// Unlike the synchronous version, this returns no accessor, so it cannot be chained.
		TRoot mergedRoot = await settings.FetchAsync((TRoot root) => root, cancellationToken);
		InMemoryProvider provider = settings.GetProvider<InMemoryProvider>();
		await settings.WriteAsync((TRoot root) => root, mergedRoot, provider, cancellationToken);
	}
}
