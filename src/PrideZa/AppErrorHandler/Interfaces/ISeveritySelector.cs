/*
 * Maps a log severity to a default dialog title and a message design.
 */
namespace PrideZa.AppErrorHandler.Interfaces;

using PrideZa.AppErrorHandler.Entities;
using PrideZa.Diagnostics;

public interface ISeveritySelector
{
	string GetDefaultDialogTitle(LogLevel presentationSeverity);
	MessageDesigns GetMessageDesign(LogLevel presentationSeverity);
}
