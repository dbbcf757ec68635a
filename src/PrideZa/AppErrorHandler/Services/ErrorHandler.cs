/*
 * Reports a failure at a chosen severity: it logs the exception through the caller's logger, which
 * can yield a Sentry id, and then shows one of three dialogs unless the exception asks for none.
 * Every public entry point goes through HandleExceptionInternalAsync. The plain and callback forms
 * start it without awaiting, while the Async forms let the caller await it. Logging runs before
 * the dialog because the Sentry id it yields decides whether the standard dialog's troubleshooting
 * query is sent. Any failure inside the handling, the argument checks included, is caught and ends
 * in a plain Windows error box instead of reaching the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.AppErrorHandler.Common;
using PrideZa.AppErrorHandler.Entities;
using PrideZa.AppErrorHandler.Exceptions;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.AsyncTools;
using PrideZa.SupportCenterConnector;
using Sentry;

namespace PrideZa.AppErrorHandler.Services;

public class ErrorHandler : IErrorHandler
{
	/// <summary>
	/// Logger for the handler's own trace, kept apart from the appLogger each caller passes in,
	/// which is the one that records the reported failure.
	/// </summary>
	private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("apperr.errorhandler", LoggerCreationOptions.TraceLevelSinkFile);

	private readonly ISeveritySelector severitySelector;
	private readonly ICloudTroubleshootingApiService cloudTroubleshootingApiService;
	private readonly SupportCenterConnector.ISupportCenterUrlProvider supportCenterUrlProvider;
	private readonly IErrorHandlerMessageBoxService messageBoxService;
	private readonly IWindowsMessageBoxWrapper windowsMessageBoxWrapper;

	/// <summary>
	/// Starts the handling and returns at once, so the caller goes on before any dialog appears or
	/// closes.
	/// </summary>
	public void HandleError(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		HandleExceptionInternalAsync(LogLevel.Error, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters).FireAndForget();
	}

	public void HandleCritical(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		HandleExceptionInternalAsync(LogLevel.Critical, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters).FireAndForget();
	}

	/// <summary>
	/// The callback runs once handling finishes, whatever the task's outcome, since ContinueWith
	/// gets no continuation options. When the dialog service waits for the dialog to close, as
	/// MessageBoxService does, the callback follows the user's dismissal.
	/// </summary>
	public void HandleWarningWithCallback(Action callback, IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		HandleExceptionInternalAsync(LogLevel.Warning, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters).ContinueWith((t) =>
		{
			callback();
			return Task.CompletedTask;
		}).FireAndForget();
	}

	public void HandleErrorWithCallback(Action callback, IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		HandleExceptionInternalAsync(LogLevel.Error, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters).ContinueWith((t) =>
		{
			callback();
			return Task.CompletedTask;
		}).FireAndForget();
	}

	public void HandleCriticalWithCallback(Action callback, IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		HandleExceptionInternalAsync(LogLevel.Critical, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters).ContinueWith((t) =>
		{
			callback();
			return Task.CompletedTask;
		}).FireAndForget();
	}

	/// <summary>
	/// Awaitable forms: the returned task completes only after the dialog flow ends, and handling
	/// errors are reported by HandleExceptionInternalAsync itself rather than passed to the caller.
	/// </summary>
	public async Task HandleWarningAsync(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		await HandleExceptionInternalAsync(LogLevel.Warning, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters);
	}

	public async Task HandleErrorAsync(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		await HandleExceptionInternalAsync(LogLevel.Error, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters);
	}

	public async Task HandleCriticalAsync(IIdeaLogger appLogger, Exception exception, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		await HandleExceptionInternalAsync(LogLevel.Critical, exception, appLogger, logMessage, logMessagePropertyValues, errorHandlingParameters);
	}

	public ErrorHandler(ISeveritySelector severityFunctionalityProviderSelector, ICloudTroubleshootingApiService cloudTroubleshootingApiService, SupportCenterConnector.ISupportCenterUrlProvider supportCenterUrlProvider, IErrorHandlerMessageBoxService messageBoxService, IWindowsMessageBoxWrapper windowsMessageBoxWrapper)
	{
		severitySelector = severityFunctionalityProviderSelector;
		this.cloudTroubleshootingApiService = cloudTroubleshootingApiService;
		this.supportCenterUrlProvider = supportCenterUrlProvider;
		this.messageBoxService = messageBoxService;
		this.windowsMessageBoxWrapper = windowsMessageBoxWrapper;
	}

	/// <summary>
	/// Two severities travel separately. loggingSeverity sets the level written to appLogger and
	/// can be overridden by the parameters or by the exception type. reportingSeverity keeps the
	/// requested one and always picks the dialog title and design.
	/// </summary>
	private async Task HandleExceptionInternalAsync(LogLevel severity, Exception exception, IIdeaLogger appLogger, string logMessage, object[] logMessagePropertyValues, ErrorHandlingParameters errorHandlingParameters)
	{
		try
		{
			ValidateArgumentNotNull(exception, "exception");
			ValidateArgumentNotNull(appLogger, "appLogger");
			ValidateArgumentNotNull(logMessage, "logMessage");
			// A missing parameter object is replaced by a default instance, so later reads such as
			// SentryId or DialogTitle need no null checks.
			if (errorHandlingParameters == null)
			{
				errorHandlingParameters = new ErrorHandlingParameters();
			}

			// A caller-supplied id marks the failure as already reported, and LogExceptionIfNeeded
			// then skips logging it again.
			SentryId? sentryId = errorHandlingParameters.SentryId;
			// Example: HandleError with LoggingSeverity = Warning writes a Warning entry yet still
			// shows the Error dialog design.
			LogLevel loggingSeverity = errorHandlingParameters.LoggingSeverity ?? severity;
			LogLevel reportingSeverity = severity;
			// Type and message shown and traced come from the exception GetNonAggregatedException
			// returns, while the full original exception is what gets logged and sent to the
			// troubleshooting query.
			Exception reportedException = exception.GetNonAggregatedException();
			string reportedExceptionType = reportedException.GetType().Name;
			string reportedExceptionMessage = reportedException.Message;
			// Pushed properties stay attached to every ideaLogger entry until their using block
			// ends, so all trace lines below carry severity, type and message.
			using (ideaLogger.PushProperty("ReportSeverity", severity))
			{
				using (ideaLogger.PushProperty("ExceptionType", reportedExceptionType))
				{
					using (ideaLogger.PushProperty("ExceptionMessage", reportedExceptionMessage))
					{
						ideaLogger.LogDebug("Start {ReportSeverity} severity handling {ExceptionType}: '{ExceptionMessage}', log message: '{LogMessage}', dialog title: '{DialogTitle}', dialog message: '{DialogMessage}', sentryId '{SentryId}', logger: '{AppLoggerName}', custom dialog function: {CustomDialogFunction} and append log attachments function: {AppendLogAttachmentsFunction}", severity, reportedExceptionType, reportedExceptionMessage, logMessage, errorHandlingParameters.DialogTitle, errorHandlingParameters.DialogMessage, errorHandlingParameters.SentryId, appLogger.LoggerName, (errorHandlingParameters.ShowCustomDialog == null) ? "" : errorHandlingParameters.ShowCustomDialog.Method.Name, (errorHandlingParameters.AppendLogAttachments == null) ? "" : errorHandlingParameters.AppendLogAttachments.Method.Name);
						bool isOperationCanceledException = reportedException is OperationCanceledException;
						bool isReportingSupportCenterException = reportedException is SupportCenterLinkedException;
						bool showErrorDialog = true;
						SupportCenterLinkedException supportCenterLinkedException = reportedException as SupportCenterLinkedException;
						IDisposable pushedSntaryId = null;
						// Cancellation is logged but never shown, and its logging severity stays
						// as requested.
						if (isOperationCanceledException)
						{
							showErrorDialog = false;
						}
						else if (isReportingSupportCenterException)
						{
							// Support Center exceptions decide dialog visibility and logging
							// severity themselves; their LoggingSeverity replaces even one given
							// in the parameters.
							Ensure.Assert(supportCenterLinkedException != null, "The reported exception should be successfully cast to SupportCenterLinkedException");
							string readableSupportCenterTags = SupportCenterTag.FormatForLogging(supportCenterLinkedException.SupportCentrumTags);
							// Held in pushedSntaryId so the tags stay on trace entries through
							// logging and the dialog, until the using below disposes it.
							pushedSntaryId = ideaLogger.PushProperty("SupportCenterTags", readableSupportCenterTags);
							showErrorDialog = supportCenterLinkedException.ShowErrorDialog;
							if (supportCenterLinkedException.ShowErrorDialog)
							{
								// A shown support center dialog needs at least one tag, because
								// the tags drive the support center URL lookup; a hidden one may
								// have none.
								Ensure.Assert(supportCenterLinkedException.SupportCentrumTags.Count != 0, "SupportCenterLinkedException property SupportCentrumTags cannot be empty");
							}

							loggingSeverity = supportCenterLinkedException.LoggingSeverity;
							ideaLogger.LogDebug("Reported exception type {ExceptionType} is derived from SupportCenterLinkedException with tags [{SupportCenterTags}], overriding logging severity to {Severity}", reportedExceptionType, readableSupportCenterTags, loggingSeverity);
						}
						else if (reportedException is IdeaInformationException)
						{
							// Information exceptions are logged at Information level but still get
							// the requested severity's dialog.
							loggingSeverity = LogLevel.Information;
						}

						// C# allows using on a null reference and then disposes nothing, so this
						// block also serves the branches that pushed no tags.
						using (pushedSntaryId)
						{
							// The returned id may still be null or empty; it later decides whether
							// the troubleshooting query is sent.
							sentryId = LogExceptionIfNeeded(sentryId, appLogger, severity, loggingSeverity, exception, reportedExceptionType, reportedExceptionMessage, logMessage, logMessagePropertyValues, errorHandlingParameters);
							using (ideaLogger.PushProperty("SentryId", sentryId))
							{
								if (showErrorDialog)
								{
									await ShowMessageBoxDialog(sentryId, loggingSeverity, reportingSeverity, isReportingSupportCenterException, appLogger, exception, reportedException, reportedExceptionType, reportedExceptionMessage, supportCenterLinkedException, errorHandlingParameters);
								}
								else
								{
									ideaLogger.LogDebug("Skipping the showing of the error dialog to the user due to ShowErrorDialog set to false");
								}

								ideaLogger.LogDebug("End {ReportSeverity} handling for error {ExceptionType}", severity, reportedExceptionType);
								return;
							}
						}
					}
				}
			}
		}
		catch (Exception cex)
		{
			// Also reached when argument validation throws, in which case exception can be null,
			// which HandleErrorOfErrorHandling allows for.
			HandleErrorOfErrorHandling(exception, cex);
		}
	}

	/// <summary>
	/// Logs through appLogger only when no valid id was supplied, returning the new id or the
	/// supplied one. With property values, they fill the message template and AppendLogAttachments
	/// is not passed; without them, the attachments function goes to the other Log overload.
	/// errorHandlingParameters must not be null here despite its default, and the caller has
	/// already replaced null.
	/// </summary>
	private SentryId? LogExceptionIfNeeded(SentryId? sentryId, IIdeaLogger appLogger, LogLevel severity, LogLevel loggingSeverity, Exception exception, string reportedExceptionType, string reportedExceptionMessage, string logMessage, object[] logMessagePropertyValues = null, ErrorHandlingParameters errorHandlingParameters = null)
	{
		if (!IsSentryIdValid(sentryId))
		{
			if (logMessagePropertyValues != null && logMessagePropertyValues.Any())
			{
				sentryId = appLogger.Log(loggingSeverity, logMessage, exception, logMessagePropertyValues);
			}
			else
			{
				sentryId = appLogger.Log(loggingSeverity, logMessage, exception, errorHandlingParameters.AppendLogAttachments);
			}
		}

		if (IsSentryIdValid(sentryId))
		{
			ideaLogger.LogDebug("{Severity} severity failure {ExceptionType} '{ExceptionMessage}' reported to Sentry with id {SentryId}", severity, reportedExceptionType, reportedExceptionMessage, sentryId);
		}
		else
		{
			ideaLogger.LogDebug("{Severity} severity failure {ExceptionType} '{ExceptionMessage}' was not reported to Sentry", severity, reportedExceptionType, reportedExceptionMessage);
		}

		return sentryId;
	}

	/// <summary>
	/// Shows one dialog: a caller's ShowCustomDialog comes first, then the support center dialog
	/// for SupportCenterLinkedException, otherwise the standard dialog fed by the troubleshooting
	/// query. The title falls back to the severity default when null or empty. The design comes
	/// from presentationSeverity, and loggingSeverity only goes to the query.
	/// </summary>
	private async Task ShowMessageBoxDialog(SentryId? sentryId, LogLevel loggingSeverity, LogLevel presentationSeverity, bool reportingSupportCenterException, IIdeaLogger appLogger, Exception exception, Exception reportedException, string reportedExceptionType, string reportedExceptionMessage, SupportCenterLinkedException supportCenterLinkedException, ErrorHandlingParameters errorHandlingParameters)
	{
		string dialogTitle = errorHandlingParameters.DialogTitle;
		if (string.IsNullOrEmpty(dialogTitle))
		{
			dialogTitle = severitySelector.GetDefaultDialogTitle(presentationSeverity);
		}

		string dialogMessage = CommonDialogFuctions.GetDisplayDialogMessage(reportedException, errorHandlingParameters);
		if (errorHandlingParameters.ShowCustomDialog != null)
		{
			// The custom dialog is called synchronously and not awaited, so handling ends as soon
			// as it returns.
			errorHandlingParameters.ShowCustomDialog(dialogMessage, dialogTitle);
		}
		else if (reportingSupportCenterException)
		{
			ideaLogger.LogDebug("Showing the support center dialog");
			// The URL lookup is started but not awaited; the dialog receives the pending task and
			// can open before the URL is known.
			Task<string> supportCenterUrlTask = cloudTroubleshootingApiService.GetSupportCenterUrlFromTroubleshootingServiceAsync(supportCenterLinkedException.SupportCentrumTags, supportCenterLinkedException.GetType().Name, supportCenterLinkedException.Message, supportCenterUrlProvider);
			await messageBoxService.ShowSupportCenterErrorDialog(dialogTitle, dialogMessage, supportCenterUrlTask, supportCenterLinkedException.ShowLicenseButton, severitySelector.GetMessageDesign(presentationSeverity), errorHandlingParameters.Owner, reportedExceptionType, errorHandlingParameters.ShowDialogUnderInvisibleWindow);
		}
		else
		{
			ideaLogger.LogDebug("Showing the Sentry reported failure dialog");
			// Started before the dialog opens, so the query runs while the user reads the message;
			// the dialog receives the pending task.
			Task<TroubleshootingReturnEntity> troubleshootingTask = GetErrorStatusFromTroubleshootingServiceAsync(exception, reportedExceptionType, reportedExceptionMessage, sentryId, appLogger, loggingSeverity);
			// OnlyOnFaulted keeps this continuation from running on success. It logs each inner
			// exception of the flattened AggregateException without rethrowing.
			troubleshootingTask.ContinueWith(delegate(Task<TroubleshootingReturnEntity> t)
			{
				if (t.Exception != null)
				{
					foreach (Exception innerException in t.Exception.Flatten().InnerExceptions)
					{
						ideaLogger.LogDebug("Troubleshooting task failed: {Type} {Message}", innerException.GetType().Name, innerException.Message);
					}
				}
			}, TaskContinuationOptions.OnlyOnFaulted).FireAndForget();
			await messageBoxService.ShowMessageBoxErrorDialogAsync(dialogTitle, dialogMessage, severitySelector.GetMessageDesign(presentationSeverity), troubleshootingTask, errorHandlingParameters.Owner, reportedExceptionType, errorHandlingParameters.ShowDialogUnderInvisibleWindow);
		}
	}

	/// <summary>
	/// Last resort: logs the handling failure, naming the original exception when there is one, and
	/// shows the failure's own message through the Windows message box wrapper instead of the
	/// dialog service.
	/// </summary>
	private void HandleErrorOfErrorHandling(Exception originalException, Exception errorHandlingException)
	{
		ideaLogger.LogError("Error happened during error handling of {ExceptionType}: '{ExceptionMessage}'.", errorHandlingException, originalException?.GetNonAggregatedException().GetType().Name, originalException?.GetNonAggregatedException().Message);
		windowsMessageBoxWrapper.ShowErrorDialog(errorHandlingException.Message, "PrideZa Error");
	}

	private void ValidateArgumentNotNull<TArgument>(TArgument argumentToValidate, string nameOfArgument)
	{
		string message = "Argument '" + nameOfArgument + "' for error handling cannot be null.";
		if (argumentToValidate == null)
		{
			throw new ArgumentNullException(nameOfArgument, message);
		}
	}

	/// <summary>
	/// Turns the troubleshooting query into a status instead of an exception. No valid id gives
	/// NotReportedToSentry without any request, cancellation or a Polly timeout gives
	/// TroubleshootingTimedOut, and any other exception gives TroubleshootingFailedWithError.
	/// </summary>
	private async Task<TroubleshootingReturnEntity> GetErrorStatusFromTroubleshootingServiceAsync(Exception exception, string reportedExceptionType, string reportedExceptionMessage, SentryId? sentryId, IIdeaLogger appLogger, LogLevel loggingSeverity)
	{
		(string nonAggregatedExceptionType, string nonAggregatedExceptionMessage) = GetNonAggregatedExceptionNameAndMessage(exception);
		TroubleshootingReturnEntity returnValue;
		try
		{
			if (!IsSentryIdValid(sentryId))
			{
				ideaLogger.LogDebug("Skipped querying the Troubleshooting service for {ExceptionType}: '{ExceptionMessage}' because the exception has not been reported successfully", nonAggregatedExceptionType, nonAggregatedExceptionMessage);
				return new TroubleshootingReturnEntity
				{
					Status = ErrorStatus.NotReportedToSentry
				};
			}

			// sentryId.Value cannot throw here, since the validity check above returned early for
			// null or empty ids.
			returnValue = await cloudTroubleshootingApiService.QueryErrorStatusAsync(new CloudTroubleshootingErrorStatusApiParameters
			{
				AppLogger = appLogger,
				Exception = exception,
				AppVersion = CI.Common.TextTools.FormatData(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version),
				SentryId = sentryId.Value
			}, loggingSeverity);
			ideaLogger.LogDebug("Obtained result {Status} from Troubleshooting service for {ExceptionType}: '{ExceptionMessage}'", returnValue.Status, nonAggregatedExceptionType, nonAggregatedExceptionMessage);
		}
		catch (Exception ex) when (ex is TaskCanceledException || ex is Polly.Timeout.TimeoutRejectedException)
		{
			// This filtered catch comes before the general one, so cancellations and Polly
			// timeouts are not counted as service errors.
			returnValue = new TroubleshootingReturnEntity
			{
				Status = ErrorStatus.TroubleshootingTimedOut
			};
			ideaLogger.LogDebug("Couldn't get troubleshooting service response for {ExceptionType}: '{ExceptionMessage}' within timeout.", ex, nonAggregatedExceptionType, nonAggregatedExceptionMessage);
		}
		catch (Exception ex2)
		{
			returnValue = new TroubleshootingReturnEntity
			{
				Status = ErrorStatus.TroubleshootingFailedWithError
			};
			ideaLogger.LogDebug("Troubleshooting service request failed for {ExceptionType}: '{ExceptionMessage}'", ex2, nonAggregatedExceptionType, nonAggregatedExceptionMessage);
		}

		return returnValue;
	}

	/// <summary>
	/// Valid means present and not SentryId.Empty: null gives null == false, which is false; Empty
	/// gives true == false, false; any other id gives false == false, true.
	/// </summary>
	private bool IsSentryIdValid(SentryId? sentryId)
	{
		return sentryId?.Equals(SentryId.Empty) == false;
	}

	private (string, string) GetNonAggregatedExceptionNameAndMessage(Exception exception)
	{
		// A null exception yields a pair of nulls.
		return (exception?.GetNonAggregatedException().GetType().Name, exception?.GetNonAggregatedException().Message);
	}
}
