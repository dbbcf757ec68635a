using PrideZa.Diagnostics;
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace PrideZa.ApplicationBase
{
    /// <summary>
    /// Represents a base class for an asynchronous application.
    /// </summary>
    public abstract class AsyncApplicationBase : Application, IAsyncApplication
    {
        /// <summary>
        /// The logger.
        /// </summary>
        protected readonly IIdeaLogger ideaLogger;

        /// <summary>
        /// The service provider.
        /// </summary>
        protected readonly IServiceProvider serviceProvider;
        /// <summary>
        /// Set in the constructor and cleared to null after disposal, so the exit handler disposes
        /// it at most once.
        /// </summary>
        private IDisposable? ideaDiagnostics;

        /// <summary>
        /// Gets the logger.
        /// </summary>
        public IIdeaLogger Logger => ideaLogger;

        /// <summary>
        /// Gets the error handler.
        /// </summary>
        public AppErrorHandler.Interfaces.IErrorHandler ErrorHandler { get; }

        /// <summary>
        /// Gets the background initialization dispatcher.
        /// </summary>
        public IBackgroundDispatcher BackgroundInitializationDispatcher { get; }

        /// <summary>
        /// Gets or sets the cancellation token source.
        /// </summary>
        public CancellationTokenSource CancellationTokenSource { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether the application is in console mode.
        /// </summary>
        public virtual bool ConsoleMode => false;

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncApplicationBase"/> class.
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <param name="loggerName">The logger name.</param>
        /// <param name="errorHandler">The error handler.</param>
        public AsyncApplicationBase(IServiceProvider serviceProvider, string loggerName, AppErrorHandler.Interfaces.IErrorHandler errorHandler)
        {
            // Assign the provider before InitializeIdeaDiagnostics runs so an override can use it.
            this.serviceProvider = serviceProvider;
            // The logger is obtained before diagnostics are initialized. Logging calls made before
            // that point go through whatever IdeaDiagnostics provides by default.
            ideaLogger = IdeaDiagnostics.GetLogger(loggerName);
            // This abstract call runs inside the base constructor, before the derived class
            // constructor body. Overrides must not rely on derived fields or constructor
            // parameters being set yet.
            ideaDiagnostics = InitializeIdeaDiagnostics();
            ErrorHandler = errorHandler;
            // The worker thread starts here, so queued initialization work can begin before the
            // derived constructor finishes. The name becomes "app.init.Dispatcher".
            BackgroundInitializationDispatcher = new BackgroundDispatcher("app.init.");
            // Owned by the application and exposed through IAsyncApplication. Nothing shown here
            // cancels or disposes it.
            CancellationTokenSource = new CancellationTokenSource();
            // The lookup is pinned to the exact WindowsBase assembly identity. If the type or the
            // private field is not found, both lookups yield null and the assignment below is
            // skipped silently.
            Type? asItemControlsSwitchType = Type.GetType("System.Windows.AccessibilitySwitches, WindowsBase, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
            FieldInfo? itemsControlDoesNotSupportAutomationField = asItemControlsSwitchType?.GetField("_ItemsControlDoesNotSupportAutomation", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            // Set the value of the field
            itemsControlDoesNotSupportAutomationField?.SetValue(null, 1);
            // Subscribed last so that diagnostics are already assigned when the handler can run.
            // The subscription is never removed.
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
        }

        /// <summary>
        /// Initializes the IDEA diagnostics.
        /// </summary>
        public abstract IDisposable InitializeIdeaDiagnostics();

        /// <summary>
        /// Called on startup asynchronously.
        /// </summary>
        /// <param name="args">The command line arguments.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns>The startup result.</returns>
        public abstract Task<OnStartupResult> OnStartupAsync(string[] args, CultureInfo cultureInfo);

        /// <summary>
        /// Called on exit asynchronously.
        /// </summary>
        /// <param name="exitCode">The exit code.</param>
        /// <returns>A task representing the asynchronous operation.</returns>
        public abstract Task OnExitAsync(int exitCode);

        /// <summary>
        /// Sets the main window event handlers.
        /// </summary>
        /// <param name="onLoadedHandler">The loaded event handler.</param>
        /// <param name="onActivatedHandler">The activated event handler.</param>
        /// <param name="onClosedHandler">The closed event handler.</param>
        public virtual void SetMainWindowEventHandlers(Action onLoadedHandler, Action onActivatedHandler, Action onClosedHandler)
        {

        }

        /// <summary>
        /// Sets the asynchronous initialization completed event.
        /// </summary>
        /// <param name="result"><c>true</c> if the initialization completed successfully; otherwise, <c>false</c>.</param>
        public virtual void SetAsynchronousInitializationCompleted(bool result) 
        {

        }

        /// <summary>
        /// Configures the main window.
        /// </summary>
        /// <param name="mainWindow">The main window.</param>
        public virtual void ConfigureMainWindow(Window mainWindow)
        {
        }

        /// <summary>
        /// Called when the main window is closing.
        /// </summary>
        /// <param name="mainWindow">The main window.</param>
        public virtual void OnClosingMainWindow(Window mainWindow)
        {
        }
        /// <summary>
        /// Runs during process exit on a runtime-chosen thread with limited time. The final debug
        /// line is written after diagnostics are disposed.
        /// </summary>
        private void CurrentDomain_ProcessExit(object? sender, EventArgs e)
        {
            ideaLogger.LogDebug("OnProcessExit invoked", null);
            // The null check makes a repeated invocation a no-op. It also covers diagnostics that
            // were never assigned.
            if (ideaDiagnostics is not null)
            {
                ideaLogger.LogDebug("Disposing IDEA Diagnostics", null);
                ideaDiagnostics.Dispose();
                ideaDiagnostics = null;
                ideaLogger.LogDebug("IDEA Diagnostics disposed", null);
            }
            else
            {
                ideaLogger.LogDebug("IDEA Diagnostics dispose skipped, not initialized", null);
            }
        }
    }
}
