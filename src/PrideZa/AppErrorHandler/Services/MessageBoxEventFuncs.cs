/*
 * Delegate type for message box event callbacks that receive only the sender.
 */
namespace PrideZa.AppErrorHandler.Services;

public delegate void MessageBoxEventFuncs(object sender);
