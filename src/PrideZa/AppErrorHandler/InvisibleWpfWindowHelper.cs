using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Media;

namespace PrideZa.AppErrorHandler
{
	/// <summary>
	/// Only for show and kill messageboxes
	/// </summary>
	public class InvisibleWpfWindowHelper : IDisposable
	{
		private Window wpfWindow;

		public Window Window => wpfWindow;
		public InvisibleWpfWindowHelper()
		{
			// A 1x1 transparent borderless window, kept off the taskbar, can own message boxes
			// without showing anything.
			wpfWindow = new Window
			{
				AllowsTransparency = true,
				Background = Brushes.Transparent,
				WindowStyle = WindowStyle.None,
				Top = 0,
				Left = 0,
				Width = 1,
				Height = 1,
				ShowInTaskbar = false
			};
			wpfWindow.Show();
		}

		protected virtual void Dispose(bool disposing)
		{
			// Repeated Dispose calls do nothing.
			if (wpfWindow != null)
			{
				if (disposing)
				{
					wpfWindow.Close();
				}
				else
				{
					// The finalizer runs on its own thread, so the close is queued on the window's thread.
					wpfWindow.Dispatcher.BeginInvoke(new Action(wpfWindow.Close));
				}
				wpfWindow = null;
			}
		}

		~InvisibleWpfWindowHelper()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
