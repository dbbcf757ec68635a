/*
 * Shows the error dialogs on the WPF application's dispatcher thread and waits until the user
 * closes them. Both public methods build a dialog window and pass it to ShowInternal through
 * InvokeOnCurrentApplicationDispatcherAsync, which runs the job directly when already on the UI
 * thread and otherwise marshals it there. Failures while building or showing a dialog are logged
 * and swallowed, so callers only see the dialog flow end.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using PrideZa.AppErrorHandler.Entities;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler.Services;

public class MessageBoxService : IErrorHandlerMessageBoxService
{
	private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("apperr.msgbox.svc", LoggerCreationOptions.TraceLevelSinkFile);

	/// <summary>
	/// Static fallback owner shared by every instance, passed to each dialog alongside the call's
	/// own owner.
	/// </summary>
	public static ContentControl DefaultOwner { get; set; }

	/// <summary>
	/// Without a current Application or dispatcher the job is skipped, and the call completes
	/// without showing anything.
	/// </summary>
	private async Task InvokeOnCurrentApplicationDispatcherAsync(Func<Task> jobAsync)
	{
		if (Application.Current != null && Application.Current.Dispatcher != null)
		{
			if (Application.Current.Dispatcher.CheckAccess())
			{
				ideaLogger.LogTrace("Running job {MethodName} in the current thread (UI thread)", jobAsync.Method.Name);
				await jobAsync();
				ideaLogger.LogTrace("Returned from job {MethodName}", jobAsync.Method.Name);
				return;
			}

			ideaLogger.LogTrace("Running job {MethodName} on the current application's dispatcher", jobAsync.Method.Name);
			// BeginInvoke with an async lambda returns at the lambda's first await, so the
			// TaskCompletionSource carries the job's real completion, or its exception, back to
			// the await below.
			TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
			Application.Current.Dispatcher.BeginInvoke((Action)async delegate
			{
				try
				{
					await jobAsync();
					tcs.SetResult(result: true);
				}
				catch (Exception exception)
				{
					tcs.SetException(exception);
				}
			});
			await tcs.Task;
			ideaLogger.LogTrace("Returned from job {MethodName}", jobAsync.Method.Name);
		}
		else
		{
			ideaLogger.LogInformation("There is no current application, skipping showing the dialog");
		}
	}

	public async Task ShowMessageBoxErrorDialogAsync(string title, string message, MessageDesigns design, Task<TroubleshootingReturnEntity> troubleShootingServiceQueryTask, ContentControl owner, string reportedExceptionType, bool showDialogUnderInvisibleWindow)
	{
		await InvokeOnCurrentApplicationDispatcherAsync(async delegate
		{
			try
			{
				ideaLogger.LogDebug("Initializing MessageBox");
				IdeaMessageBox ideaMessageBox = new IdeaMessageBox(owner, DefaultOwner, title, message, design, showYesNoDialog: false, troubleShootingServiceQueryTask);
				await ShowInternal(ideaMessageBox, reportedExceptionType, showDialogUnderInvisibleWindow, () => ideaMessageBox.WaitForDialogToClose());
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning("Showing of the error message box failed", ex);
			}
		});
	}

	public async Task ShowSupportCenterErrorDialog(string title, string message, Task<string> supportCenterUrlTask, bool showLicenseButton, MessageDesigns design, ContentControl owner, string reportedExceptionType, bool showDialogUnderInvisibleWindow)
	{
		await InvokeOnCurrentApplicationDispatcherAsync(async delegate
		{
			try
			{
				ideaLogger.LogDebug("Initializing Support Center MessageBox");
				SupportCenterMessageBox suppportCenterMessageBox = new SupportCenterMessageBox(owner, DefaultOwner, title, message, supportCenterUrlTask, showLicenseButton, design);
				await ShowInternal(suppportCenterMessageBox, reportedExceptionType, showDialogUnderInvisibleWindow, () => suppportCenterMessageBox.WaitForDialogToClose());
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning("Showing of the support center error message box failed", ex);
			}
		});
	}

	private async Task ShowInternal(Window messageBox, string reportedExceptionType, bool showDialogUnderInvisibleWindow, Func<Task> waitForClose)
	{
		try
		{
			// The screen view scope wraps both showing and waiting, so it covers the whole time
			// the dialog is open.
			using (ideaLogger.LogModalDialogScreenViewInformation("Error_" + reportedExceptionType))
			{
				if (showDialogUnderInvisibleWindow)
				{
					using (new InvisibleWpfWindowHelper())
					{
						ideaLogger.LogDebug("Showing message box under invisible WPF window");
						messageBox.Show();
					}
				}
				else
				{
					ideaLogger.LogDebug("Showing message box");
					messageBox.Show();
				}

				// Window.Show returns without waiting for the window to close, so closing is
				// awaited separately through waitForClose; any InvisibleWpfWindowHelper is already
				// disposed by then.
				ideaLogger.LogDebug("Waiting for the message box to close");
				await waitForClose();
				ideaLogger.LogDebug("Message box was closed");
			}
		}
		catch (Win32Exception ex)
		{
			// Only Win32Exception is handled here; other exceptions reach the try in the calling
			// public method.
			ideaLogger.LogInformation("An error occurred while showing the message box", ex);
		}
	}
}
