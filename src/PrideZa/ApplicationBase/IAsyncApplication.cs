using PrideZa.Diagnostics;
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace PrideZa.ApplicationBase
{
    /// <summary>
    /// The contract between an asynchronous startup host and a WPF application. Implementations are
    /// expected to derive from System.Windows.Application, as AppFactoryBase requires.
    /// </summary>
    public partial interface IAsyncApplication
    {
        /// <summary>
        /// The application's logger, available from construction onward.
        /// </summary>
        IIdeaLogger Logger { get; }
        AppErrorHandler.Interfaces.IErrorHandler ErrorHandler { get; }
        /// <summary>
        /// Initialization work queued here runs off the UI thread. Anything that touches UI objects
        /// must marshal back to the dispatcher.
        /// </summary>
        IBackgroundDispatcher BackgroundInitializationDispatcher { get; }
        /// <summary>
        /// The source the application exposes for cancelling its work. The interface offers only a
        /// getter.
        /// </summary>
        CancellationTokenSource CancellationTokenSource { get; }
        /// <summary>
        /// The base implementation returns false. Derived applications override it to report
        /// console mode.
        /// </summary>
        bool ConsoleMode { get; }

        /// <summary>
        /// Called on startup asynchronously.
        /// </summary>
        /// <param name="args">The command line arguments.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>The startup result.</returns>
        Task<OnStartupResult> OnStartupAsync(string[] args, CultureInfo cultureInfo);

        /// <summary>
        /// Called on exit asynchronously.
        /// </summary>
        /// <param name="exitCode">The exit code.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        Task OnExitAsync(int exitCode);

        /// <summary>
        /// Sets the main window event handlers.
        /// </summary>
        /// <param name="onLoadedHandler">The loaded event handler.</param>
        /// <param name="onActivatedHandler">The activated event handler.</param>
        /// <param name="onClosedHandler">The closed event handler.</param>
        void SetMainWindowEventHandlers(Action onLoadedHandler, Action onActivatedHandler, Action onClosedHandler);

        /// <summary>
        /// Sets the asynchronous initialization completed event.
        /// </summary>
        /// <param name="result"><c>true</c> if the initialization completed successfully; otherwise, <c>false</c>.</param>
        void SetAsynchronousInitializationCompleted(bool result) ;

        /// <summary>
        /// Configures the main window.
        /// </summary>
        /// <param name="mainWindow">The main window.</param>
        void ConfigureMainWindow(Window mainWindow);

        /// <summary>
        /// Called when the main window is closing.
        /// </summary>
        /// <param name="mainWindow">The main window.</param>
        void OnClosingMainWindow(Window mainWindow);

    }
}
