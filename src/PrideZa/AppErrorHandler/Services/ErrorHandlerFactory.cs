/*
 * Builds one dependency injection container in the static constructor, which runs once before the
 * first member use. It takes the diagnostics, common, Windows tools, license and error handling
 * registrations, and hands out that shared provider or the IErrorHandler resolved from it.
 */
using System;
using PrideZa.AppErrorHandler.Extensions;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Tools;
using PrideZa.WindowsTools;
using Microsoft.Extensions.DependencyInjection;

namespace PrideZa.AppErrorHandler.Services;

public static class ErrorHandlerFactory
{
	private static IServiceProvider serviceProvider;

	static ErrorHandlerFactory()
	{
		ServiceCollection serviceCollection = new ServiceCollection();
		serviceCollection.AddDiagnosticsServices();
		serviceCollection.AddCommonServices();
		serviceCollection.AddWindowsToolsServices();
		serviceCollection.AddLicenseServices();
		((IServiceCollection)serviceCollection).AddErrorHandleServices();
		serviceProvider = ((IServiceCollection)serviceCollection).BuildServiceProvider();
	}

	public static IServiceProvider GetServiceProvider()
	{
		return serviceProvider;
	}

	public static IErrorHandler GetErrorHandlerInstance()
	{
		// GetRequiredService throws when no IErrorHandler is registered, rather than returning
		// null.
		return serviceProvider.GetRequiredService<IErrorHandler>();
	}
}
