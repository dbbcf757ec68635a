/*
 * Registers settings accessors, their helper services and the concrete providers they read from.
 * Each accessor is a keyed transient `ISettings<TRoot>` whose key is the provider type names
 * joined with "." in type-argument order, so "A.B" and "B.A" are different registrations.
 * `ServiceProviderExtensions` rebuilds the key by the same rule to resolve an accessor. Provider
 * types must also be registered as their own concrete types, because the accessor factory resolves
 * them by exact type. The `Add*Provider` and `*ApiForProjectSettings` methods bundle those
 * provider registrations with the matching accessor.
 */
using System;
using System.Linq;
using PrideZa.SharedSettings.Converters;
using PrideZa.SharedSettings.Models;
using PrideZa.SharedSettings.Providers;
using PrideZa.SharedSettings.Services;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace PrideZa.SharedSettings.Extensions;

public static class ServiceCollectionExtensions
{
	/// <summary>
	/// The 1–4 provider overloads only differ in arity; the order of the type arguments is passed
	/// through unchanged and becomes both the accessor key and the provider order handed to
	/// `Settings&lt;TRoot&gt;`.
	/// </summary>
	public static IServiceCollection AddSharedSettingsAccessor<TRoot, TProvider>(this IServiceCollection serviceCollection) where TRoot : IRoot, new() where TProvider : class, IReadOnlyProvider
	{
		return serviceCollection.AddSharedSettingsAccessorInternal<TRoot>(typeof(TProvider));
	}

	public static IServiceCollection AddSharedSettingsAccessor<TRoot, TProvider1, TProvider2>(this IServiceCollection serviceCollection) where TRoot : IRoot, new() where TProvider1 : class, IReadOnlyProvider where TProvider2 : class, IReadOnlyProvider
	{
		return serviceCollection.AddSharedSettingsAccessorInternal<TRoot>(typeof(TProvider1), typeof(TProvider2));
	}

	public static IServiceCollection AddSharedSettingsAccessor<TRoot, TProvider1, TProvider2, TProvider3>(this IServiceCollection serviceCollection) where TRoot : IRoot, new() where TProvider1 : class, IReadOnlyProvider where TProvider2 : class, IReadOnlyProvider where TProvider3 : class, IReadOnlyProvider
	{
		return serviceCollection.AddSharedSettingsAccessorInternal<TRoot>(typeof(TProvider1), typeof(TProvider2), typeof(TProvider3));
	}

	public static IServiceCollection AddSharedSettingsAccessor<TRoot, TProvider1, TProvider2, TProvider3, TProvider4>(this IServiceCollection serviceCollection) where TRoot : IRoot, new() where TProvider1 : class, IReadOnlyProvider where TProvider2 : class, IReadOnlyProvider where TProvider3 : class, IReadOnlyProvider where TProvider4 : class, IReadOnlyProvider
	{
		return serviceCollection.AddSharedSettingsAccessorInternal<TRoot>(typeof(TProvider1), typeof(TProvider2), typeof(TProvider3), typeof(TProvider4));
	}

	public static IServiceCollection AddMigrationService<TRoot>(this IServiceCollection serviceCollection) where TRoot : IRoot, new()
	{
		// Registers everything `MigrationService<TRoot>` needs as transients; this adds no
		// settings accessor and no providers.
		return serviceCollection.AddTransient<IConvertersProvider, ConvertersProvider>().AddTransient<IKeyBuilder, KeyBuilder>().AddTransient<IValuesToObjectTreeConverter, ValuesToObjectTreeConverter>()
			.AddTransient<IMigrationService<TRoot>, MigrationService<TRoot>>();
	}

	public static IServiceCollection AddJsonProvider(this IServiceCollection serviceCollection)
	{
		return serviceCollection.AddTransient<IConvertersProvider, ConvertersProvider>().AddTransient<ISerializerService, JsonSerializerService>()
			.AddTransient<JsonProvider>();
	}

	public static IServiceCollection AddFactoryProvider<TRoot, TMetricFactoryProvider, TImperialFactoryProvider, TFactoryProvider>(this IServiceCollection serviceCollection) where TRoot : IRoot, new() where TMetricFactoryProvider : UnitSystemFactoryProvider<TRoot> where TImperialFactoryProvider : UnitSystemFactoryProvider<TRoot> where TFactoryProvider : FactoryProvider<TRoot>
	{
		// Besides the two unit-system providers for `TRoot`, this adds a `GeneralSettings`
		// accessor keyed "WindowsUserProvider.GeneralSettingsMetricFactoryProvider", built from
		// the Windows user provider and the metric general-settings provider.
		return serviceCollection.AddUnitSystemFactoryProvider<TRoot, TMetricFactoryProvider>().AddUnitSystemFactoryProvider<TRoot, TImperialFactoryProvider>().AddWindowsUserProvider()
			.AddUnitSystemFactoryProvider<GeneralSettings, GeneralSettingsMetricFactoryProvider>()
			.AddSharedSettingsAccessor<GeneralSettings, WindowsUserProvider, GeneralSettingsMetricFactoryProvider>()
			.AddTransient<TFactoryProvider>();
	}

	public static IServiceCollection AddUnitSystemFactoryProvider<TRoot, TUnitSystemFactoryProvider>(this IServiceCollection serviceCollection) where TRoot : IRoot, new() where TUnitSystemFactoryProvider : UnitSystemFactoryProvider<TRoot>
	{
		return serviceCollection.AddTransient<IKeyBuilder, KeyBuilder>().AddTransient<IValuesToObjectTreeConverter, ValuesToObjectTreeConverter>()
			.AddTransient<TUnitSystemFactoryProvider>();
	}

	public static IServiceCollection AddFileProvider(this IServiceCollection serviceCollection)
	{
		return serviceCollection.AddTransient<IConvertersProvider, ConvertersProvider>().AddTransient<ISerializerService, JsonSerializerService>().AddTransient<FileProvider>();
	}

	public static IServiceCollection AddWindowsUserProvider(this IServiceCollection serviceCollection)
	{
		// `WindowsUserProvider` is registered twice: once behind `IProvider` and once as itself,
		// which is the form the keyed accessor factory resolves.
		return serviceCollection.AddFileProvider().AddTransient<IProvider, WindowsUserProvider>().AddTransient<WindowsUserProvider>();
	}

	public static IServiceCollection AddApiForProjectSettings<TRoot, TFactoryProvider>(this IServiceCollection serviceCollection) where TRoot : IRoot, new() where TFactoryProvider : FactoryProvider<TRoot>
	{
		// `InMemoryProvider` is a singleton, so every accessor resolved from the same container
		// shares one in-memory store. The accessor key here is
		// "InMemoryProvider.WindowsUserProvider." followed by the simple name of
		// `TFactoryProvider`.
		return serviceCollection.AddSingleton<InMemoryProvider>().AddTransient<WindowsUserProvider>().AddTransient<TFactoryProvider>()
			.AddSharedSettingsAccessor<TRoot, InMemoryProvider, WindowsUserProvider, TFactoryProvider>();
	}

	/// <summary>
	/// The key uses `Type.Name`, which has no namespace or generic arguments. For example,
	/// providers (`InMemoryProvider`, `WindowsUserProvider`) give the key
	/// "InMemoryProvider.WindowsUserProvider". The factory ignores its key argument and resolves
	/// each provider by exact type every time the accessor is resolved, keeping the registration
	/// order. `GetRequiredService` throws if a provider type was never registered.
	/// </summary>
	private static IServiceCollection AddSharedSettingsAccessorInternal<TRoot>(this IServiceCollection serviceCollection, params Type[] providers) where TRoot : IRoot, new()
	{
		// Both converters are added under the shared `JsonConverter` service type, so resolving an
		// enumerable of `JsonConverter` returns each of them. `SubscribersManager` is a singleton,
		// so all accessors from one container share the same subscriber list.
		return serviceCollection.AddTransient<Newtonsoft.Json.JsonConverter, ColorConverter>().AddTransient<Newtonsoft.Json.JsonConverter, UnitSettingItemConverter>().AddTransient<IConvertersProvider, ConvertersProvider>()
			.AddTransient<IKeyBuilder, KeyBuilder>()
			.AddTransient<IValuesToObjectTreeConverter, ValuesToObjectTreeConverter>()
			.AddSingleton<ISubscribersManager, SubscribersManager>()
			.AddKeyedTransient<ISettings<TRoot>>(string.Join(".", providers.Select((Type provider) => provider.Name)), (IServiceProvider serviceProvider, object _) => new Settings<TRoot>(serviceProvider.GetRequiredService<IKeyBuilder>(), (from provider in providers
				select serviceProvider.GetRequiredService(provider)).Cast<IReadOnlyProvider>().ToArray(), serviceProvider.GetRequiredService<IValuesToObjectTreeConverter>(), serviceProvider.GetRequiredService<ISubscribersManager>()));
	}

	public static IServiceCollection RegisterApiForProjectSettings<TRoot, TMetricFactoryProvider, TImperialFactoryProvider, TFactoryProvider>(this IServiceCollection container) where TRoot : IRoot, new() where TMetricFactoryProvider : UnitSystemFactoryProvider<TRoot> where TImperialFactoryProvider : UnitSystemFactoryProvider<TRoot> where TFactoryProvider : FactoryProvider<TRoot>
	{
		// Produces the same accessor key as `AddApiForProjectSettings`, and also registers the
		// metric and imperial unit-system providers for `TRoot`.
		return container.AddSingleton<InMemoryProvider>().AddTransient<IProvider, WindowsUserProvider>().AddUnitSystemFactoryProvider<TRoot, TMetricFactoryProvider>().AddUnitSystemFactoryProvider<TRoot, TImperialFactoryProvider>().AddTransient<TFactoryProvider>()
			.AddSharedSettingsAccessor<TRoot, InMemoryProvider, WindowsUserProvider, TFactoryProvider>();
	}
}
