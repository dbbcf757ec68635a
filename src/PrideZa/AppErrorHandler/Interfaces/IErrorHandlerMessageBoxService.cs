/*
 * Contract for two asynchronous error dialogs, each given a title, message, design and owner
 * control.
 */
namespace PrideZa.AppErrorHandler.Interfaces;

using PrideZa.AppErrorHandler.Entities;
using System.Threading.Tasks;
using System.Windows.Controls;

public interface IErrorHandlerMessageBoxService
{
	Task ShowMessageBoxErrorDialogAsync(string title, string message, MessageDesigns design, Task<TroubleshootingReturnEntity?> troubleShootingServiceQueryTask, ContentControl owner, string? reportedExceptionType = null, bool showDialogUnderInvisibleWindow = false);
	/// <summary>
	/// Differs from the first dialog by taking a pending support center address and a license
	/// button flag instead of a troubleshooting query.
	/// </summary>
	Task ShowSupportCenterErrorDialog(string title, string message, Task<string> supportCenterUrlTask, bool showLicenseButton, MessageDesigns design, ContentControl owner, string? reportedExceptionType = null, bool showDialogUnderInvisibleWindow = false);
}
