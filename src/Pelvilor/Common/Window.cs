/*
 * A custom window base that applies its own default style and starts a background animation from
 * its template. It hands sizing to WindowSizing once the native handle exists. An extension method
 * removes the minimize and maximize buttons by editing the native window style bits.
 */
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Pelvilor.Common
{
	public class Window : System.Windows.Window
	{
		static Window()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(Window), new FrameworkPropertyMetadata(typeof(Window)));
		}

		public bool IsFirstChildWindow { get; set; }

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			var borderCtrl = GetTemplateChild("WindowBorder") as Border;
			if (borderCtrl != null)
			{
				// The animation runs only if the template has a border named WindowBorder that
				// holds that storyboard; otherwise it is silently skipped.
				var storyboard = borderCtrl.Resources["BackgroundAnimation"] as System.Windows.Media.Animation.Storyboard;
				if (storyboard != null)
				{
					storyboard.Begin();
				}
			}

			// SourceInitialized fires once the native window handle has been created.
			this.SourceInitialized += (_, __) => WindowSizing.WindowInitialized(this);
		}
	}

	public static class WindowExtensions
	{
		/// <summary>
		/// Hide minimize and maximize buttons of the <see cref="Window"/>.
		/// </summary>
		public static void HideMinimizeAndMaximizeButtons(this System.Windows.Window window)
		{
			// The handle is zero until the window's native source exists, so this should be called
			// after SourceInitialized.
			var hwnd = new WindowInteropHelper(window).Handle;
			var currentStyle = NativeMethods.GetWindowLong(hwnd, NativeMethods.GWL_STYLE);

			// Clears only the two box bits and keeps every other style flag.
			NativeMethods.SetWindowLong(hwnd, NativeMethods.GWL_STYLE, currentStyle & ~NativeMethods.WS_MAXIMIZEBOX & ~NativeMethods.WS_MINIMIZEBOX);
		}
	}	
}
