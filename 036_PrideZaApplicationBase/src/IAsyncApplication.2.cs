namespace PrideZa.ApplicationBase;

using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

/// <summary>
/// Contract for an application whose startup and exit run asynchronously.
/// </summary>
public interface IAsyncApplication
{
	IIdeaLogger Logger { get; }

	bool ConsoleMode { get; }

	IErrorHandler ErrorHandler { get; }

	IBackgroundDispatcher BackgroundInitializationDispatcher { get; }

	CancellationTokenSource CancellationTokenSource { get; }

	void SetMainWindowEventHandlers(Action onLoadedHandler, Action onActivatedHandler, Action onClosedHandler);

	void SetAsynchronousInitializationCompleted(bool result);

	IDisposable InitializeIdeaDiagnostics();

	Task<OnStartupResult> OnStartupAsync(string[] args, CultureInfo cultureInfo);

	Task OnExitAsync(int exitCode);

	void ConfigureMainWindow(Window mainWindow);
}
