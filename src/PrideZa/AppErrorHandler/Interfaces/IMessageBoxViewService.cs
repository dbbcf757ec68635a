/*
 * Contract for showing a message box, finding its owner window, which may be absent, and handling
 * its result.
 */
namespace PrideZa.AppErrorHandler.Interfaces;

using PrideZa.AppErrorHandler.Entities;
using System;
using System.Windows;

public interface IMessageBoxViewService
{
	Window? TryToFindOwnerWindow();

	void Show();

	void Control_OnResult(object sender, EventArgs e);
}
