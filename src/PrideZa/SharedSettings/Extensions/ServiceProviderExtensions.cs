/*
 * Resolves a keyed `ISettings<TRoot>` by rebuilding its registration key: the provider type names,
 * in type-argument order, joined with ".". The key and the order must match those used in
 * `ServiceCollectionExtensions`.
 */
using System;
using System.Linq;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.SharedSettings.Extensions;

public static class ServiceProviderExtensions
{
	public static ISettings<TRoot> GetRequiredSettingsAccessor<TRoot, TProvider>(this IServiceProvider provider) where TRoot : IRoot, new() where TProvider : class, IReadOnlyProvider
	{
		return provider.GetRequiredSettingsAccessorInternal<TRoot>(typeof(TProvider));
	}

	public static ISettings<TRoot> GetRequiredSettingsAccessor<TRoot, TProvider1, TProvider2>(this IServiceProvider provider) where TRoot : IRoot, new() where TProvider1 : class, IReadOnlyProvider where TProvider2 : class, IReadOnlyProvider
	{
		return provider.GetRequiredSettingsAccessorInternal<TRoot>(typeof(TProvider1), typeof(TProvider2));
	}

	public static ISettings<TRoot> GetRequiredSettingsAccessor<TRoot, TProvider1, TProvider2, TProvider3>(this IServiceProvider provider) where TRoot : IRoot, new() where TProvider1 : class, IReadOnlyProvider where TProvider2 : class, IReadOnlyProvider where TProvider3 : class, IReadOnlyProvider
	{
		return provider.GetRequiredSettingsAccessorInternal<TRoot>(typeof(TProvider1), typeof(TProvider2), typeof(TProvider3));
	}

	public static ISettings<TRoot> GetRequiredSettingsAccessor<TRoot, TProvider1, TProvider2, TProvider3, TProvider4>(this IServiceProvider provider) where TRoot : IRoot, new() where TProvider1 : class, IReadOnlyProvider where TProvider2 : class, IReadOnlyProvider where TProvider3 : class, IReadOnlyProvider where TProvider4 : class, IReadOnlyProvider
	{
		return provider.GetRequiredSettingsAccessorInternal<TRoot>(typeof(TProvider1), typeof(TProvider2), typeof(TProvider3), typeof(TProvider4));
	}

	private static ISettings<TRoot> GetRequiredSettingsAccessorInternal<TRoot>(this IServiceProvider provider, params Type[] providers) where TRoot : IRoot, new()
	{
		// `GetRequiredKeyedService` throws when no accessor was registered under the key. For
		// example, an accessor registered as `<TRoot, A, B>` has the key "A.B", so asking for
		// `<TRoot, B, A>` looks up "B.A" and fails.
		return provider.GetRequiredKeyedService<ISettings<TRoot>>(string.Join(".", providers.Select((Type x) => x.Name)));
	}
}
