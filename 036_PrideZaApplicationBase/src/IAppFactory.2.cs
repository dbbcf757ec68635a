namespace PrideZa.ApplicationBase;

using System;

/// <summary>
/// Creates the application together with the service provider that its services come from.
/// </summary>
public interface IAppFactory
{
	string AppType { get; }

	IServiceProvider ServiceProvider { get; }

	System.Windows.Application CreateApp();
}
