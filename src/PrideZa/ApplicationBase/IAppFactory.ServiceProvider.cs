/*
 * Extends the app factory contract with access to its service provider.
 */
namespace PrideZa.ApplicationBase;

using System;

public partial interface IAppFactory
{
	IServiceProvider ServiceProvider { get; }
}
