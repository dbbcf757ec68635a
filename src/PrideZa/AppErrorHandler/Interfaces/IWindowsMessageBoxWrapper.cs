/*
 * Contract for plain message boxes at three severities, each taking the message before the title.
 */
namespace PrideZa.AppErrorHandler.Interfaces;

public interface IWindowsMessageBoxWrapper
{
	void ShowCriticalDialog(string message, string title);
	void ShowErrorDialog(string message, string title);
	void ShowWarningDialog(string message, string title);
}
