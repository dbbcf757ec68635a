using System;
using System.Windows.Interop;

namespace Pelvilor.Common
{
    /// <summary>
    /// Keeps a borderless window's maximized size to the work area of its monitor: the window's
    /// WM_GETMINMAXINFO is answered by WindowPlacement.
    /// </summary>
    public static class WindowSizing
    {
        private const int WM_GETMINMAXINFO = 0x0024;

        public static void WindowInitialized(Window window)
        {
            var source = HwndSource.FromHwnd(new WindowInteropHelper(window).Handle);
            source?.AddHook((IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) =>
            {
                if (msg == WM_GETMINMAXINFO)
                {
                    WindowPlacement.WmGetMinMaxInfo(hwnd, lParam, window);
                    handled = true;
                }
                return IntPtr.Zero;
            });
        }
    }
}
