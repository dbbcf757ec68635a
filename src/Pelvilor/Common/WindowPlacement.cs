/*
 * Saves and restores a WPF window's native placement as a string and adjusts the maximized bounds
 * the system asks for. GetPlacement reads a handle's WINDOWPLACEMENT and has NativeStructTools
 * serialize it. SetPlacement parses such a string, pulls the normal rectangle back toward the
 * virtual screen with MoveIntoView, and applies it. WmGetMinMaxInfo rewrites the MINMAXINFO
 * structure behind a pointer so that a maximized window fills its monitor's work area, and
 * AdjustWorkingAreaForAutoHide with GetEdge trims one pixel beside an auto-hiding taskbar. The
 * Window overloads only resolve the handle through WindowInteropHelper.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Pelvilor.Common
{
    public static class WindowPlacement
    {
        #region Placement

        /// <summary>
        /// Flags for MonitorFromWindow and values of WINDOWPLACEMENT.showCmd.
        /// </summary>
        private const int MONITOR_DEFAULTTONULL = 0;
        private const int MONITOR_DEFAULTTONEAREST = 2;
        private const int SW_SHOWMINIMIZED = 2;
        private const int SW_SHOWNORMAL = 1;

        /// <summary>
        /// Gets the window placement as a string
        /// </summary>
        /// <param name="windowHandle">Handle of window</param>
        /// <returns>String representation of placement</returns>
        public static String GetPlacement(IntPtr windowHandle)
        {
            NativeMethods.WINDOWPLACEMENT placement = new NativeMethods.WINDOWPLACEMENT();
            // The structure is filled by the native call, and its result is not checked, so a
            // failed call serializes whatever the struct holds.
            NativeMethods.GetWindowPlacement(windowHandle, out placement);
            return NativeStructTools.WindowsPlacementToString(placement);
        }

        /// <summary>
        /// Gets the placement of window as a string
        /// </summary>
        /// <param name="window">Window to evaluate</param>
        /// <returns>String representation of placement</returns>
        public static String GetPlacement(this Window window)
        {
            // WindowInteropHelper.Handle is IntPtr.Zero until the window's native source exists,
            // so this overload and the SetPlacement one need a window that already has a handle.
            WindowInteropHelper helper = new WindowInteropHelper(window);
            return GetPlacement(helper.Handle);
        }

        /// <summary>
        /// Sets the window placement according to the placementString
        /// </summary>
        /// <param name="windowHandle">Handle of window</param>
        /// <param name="placementString">Placement string</param>
        public static void SetPlacement(IntPtr windowHandle, String placementString)
        {
            // A null or empty string leaves the window exactly as it is.
            if (String.IsNullOrEmpty(placementString))
            {
                return;
            }

            try
            {
                var placement = NativeStructTools.WindowPlacementFromString(placementString);
                MoveIntoView(ref placement);

                // The native API expects length to hold the structure size, so it is set here
                // whatever the parsed string contained.
                placement.length = Marshal.SizeOf(typeof (NativeMethods.WINDOWPLACEMENT));
                placement.flags = 0;
                // A window saved while minimized is restored in its normal state, so it does not
                // reopen as an icon.
                placement.showCmd = (placement.showCmd == SW_SHOWMINIMIZED ? SW_SHOWNORMAL : placement.showCmd);
                NativeMethods.SetWindowPlacement(windowHandle, ref placement);
            }
            catch (System.InvalidOperationException)
            {
                // Parsing placement XML failed. Fail silently.
            }
        }

        /// <summary>
        /// Sets the window placement according to the placementString
        /// </summary>
        /// <param name="window">Window</param>
        /// <param name="placementString">Placement string</param>
        public static void SetPlacement(this Window window, String placementString)
        {
            WindowInteropHelper helper = new WindowInteropHelper(window);
            SetPlacement(helper.Handle, placementString);
        }

        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam, Window window)
        {
            // Copies the structure out of lParam, edits the copy and writes it back at the end,
            // even when no monitor is found.
            NativeMethods.MINMAXINFO mmi = (NativeMethods.MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(NativeMethods.MINMAXINFO));

            // Adjust the maximized size and position to fit the work area of the correct monitor
            IntPtr primaryMonitor = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONULL);
            if (primaryMonitor != IntPtr.Zero)
            {
                NativeMethods.MONITORINFO monitorInfo = new NativeMethods.MONITORINFO();
                NativeMethods.GetMonitorInfo(primaryMonitor, monitorInfo);
                NativeMethods.RECT rcWorkArea = monitorInfo.rcWork;
                NativeMethods.RECT rcMonitorArea = monitorInfo.rcMonitor;

                // Positions are relative to the monitor's origin. For example, a monitor at left
                // 1920 with a 40-pixel taskbar on its left has its work area starting at 1960,
                // which gives ptMaxPosition.x = 40 and ptMaxSize.x = the work-area width.
                mmi.ptMaxPosition.x = Math.Abs(rcWorkArea.left - rcMonitorArea.left);
                mmi.ptMaxPosition.y = Math.Abs(rcWorkArea.top - rcMonitorArea.top);
                mmi.ptMaxSize.x = Math.Abs(rcWorkArea.right - rcWorkArea.left);
                mmi.ptMaxSize.y = Math.Abs(rcWorkArea.bottom - rcWorkArea.top);

                mmi = AdjustWorkingAreaForAutoHide(primaryMonitor, mmi);

                // The WPF MinWidth and MinHeight are truncated to int and only raise the system
                // minimum. A MinWidth of 400.7 becomes 400.
                mmi.ptMinTrackSize.x = Math.Max((int)window.MinWidth, mmi.ptMinTrackSize.x);
                mmi.ptMinTrackSize.y = Math.Max((int)window.MinHeight, mmi.ptMinTrackSize.y);
            }
            else // chyba okna do zadaneho monitoru, premistime na prvni
            {
                // Reached when the window is on no monitor. The window is moved to 3,3 and shrunk
                // to 10 pixels under the work area when larger. For example, a work width of 1366
                // and a window width of 1500 give 1356.
                IntPtr firstMonitow = NativeMethods.MonitorFromWindow(IntPtr.Zero, MONITOR_DEFAULTTONEAREST);
                if (firstMonitow != IntPtr.Zero)
                {
                    window.Top = window.Left = 3;

                    NativeMethods.MONITORINFO monitorInfo = new NativeMethods.MONITORINFO();
                    NativeMethods.GetMonitorInfo(firstMonitow, monitorInfo);
                    if(window.Width > monitorInfo.rcWork.Width)
                    {
                        window.Width = monitorInfo.rcWork.Width - 10;
                    }
                    if(window.Height > monitorInfo.rcWork.Height)
                    {
                        window.Height = monitorInfo.rcWork.Height - 10;
                    }
                }
            }


            Marshal.StructureToPtr(mmi, lParam, true);
        }

        /// <summary>
        /// Returns mmi unchanged unless the taskbar window is on the same monitor as the
        /// application and reports the auto-hide state.
        /// </summary>
        private static NativeMethods.MINMAXINFO AdjustWorkingAreaForAutoHide(IntPtr monitorContainingApplication, NativeMethods.MINMAXINFO mmi)
        {
            IntPtr hwnd = NativeMethods.FindWindow("Shell_TrayWnd", null);
            IntPtr monitorWithTaskbarOnIt = NativeMethods.MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
            if (!monitorContainingApplication.Equals(monitorWithTaskbarOnIt))
            {
                return mmi;
            }

            NativeMethods.APPBARDATA abd = new NativeMethods.APPBARDATA();
            abd.cbSize = Marshal.SizeOf(abd);
            abd.hWnd = hwnd;
            // GetTaskbarPos fills abd.rc with the taskbar rectangle that GetEdge reads below. Its
            // return value is ignored.
            NativeMethods.SHAppBarMessage((int)NativeMethods.AppBarMessages.GetTaskbarPos, ref abd);
            bool autoHide = Convert.ToBoolean(NativeMethods.SHAppBarMessage((int)NativeMethods.AppBarMessages.GetState, ref abd));
            if (!autoHide)
            {
                return mmi;
            }

            switch (GetEdge(abd.rc))
            {
                // Each case gives up one pixel of the maximized size on the taskbar's side, so the
                // maximized window leaves that edge's outer pixel row or column uncovered. Left
                // and Top also shift the position inward by that pixel.
                case (int)NativeMethods.ABEdge.Left:
                    mmi.ptMaxPosition.x += 1;
                    mmi.ptMaxTrackSize.x -= 1;
                    mmi.ptMaxSize.x -= 1;
                    break;
                case (int)NativeMethods.ABEdge.Right:
                    mmi.ptMaxSize.x -= 1;
                    mmi.ptMaxTrackSize.x -= 1;
                    break;
                case (int)NativeMethods.ABEdge.Top:
                    mmi.ptMaxPosition.y += 1;
                    mmi.ptMaxTrackSize.y -= 1;
                    mmi.ptMaxSize.y -= 1;
                    break;
                case (int)NativeMethods.ABEdge.Bottom:
                    mmi.ptMaxSize.y -= 1;
                    mmi.ptMaxTrackSize.y -= 1;
                    break;
                default:
                    return mmi;
            }

            return mmi;
        }

        /// <summary>
        /// Infers the taskbar edge from its rectangle's shape and offset. On a 1920x1080 screen, a
        /// rectangle of 0,0,40,1080 gives Left and 0,0,1920,40 gives Top. A top of 1040 gives
        /// Bottom, and a left of 1880 with a top of 0 gives Right.
        /// </summary>
        private static int GetEdge(NativeMethods.RECT rc)
        {
            int retVal;
            if (rc.top == rc.left && rc.bottom > rc.right)
                retVal = (int)NativeMethods.ABEdge.Left;
            else if (rc.top == rc.left && rc.bottom < rc.right)
                retVal = (int)NativeMethods.ABEdge.Top;
            else if (rc.top > rc.left)
                retVal = (int)NativeMethods.ABEdge.Bottom;
            else
                retVal = (int)NativeMethods.ABEdge.Right;
            return retVal;
        }

        /// <summary>
        /// Only normalPosition is changed, and its width and height are kept. For example, with
        /// VirtualScreenHeight 1080, top 900 and height 400, the centre at 1100 is off screen, so
        /// top becomes 680 and bottom becomes 1080.
        /// </summary>
        private static void MoveIntoView(ref NativeMethods.WINDOWPLACEMENT placement)
        {
            NativeMethods.RECT position = placement.normalPosition;

            // check the height
            int height = position.bottom - position.top;
            if (position.top + height / 2 > SystemParameters.VirtualScreenHeight)
            {
                placement.normalPosition.top = (int)SystemParameters.VirtualScreenHeight - height;
                placement.normalPosition.bottom = placement.normalPosition.top + height;
            }

            // check the width
            int width = position.right - position.left;
            if (position.left + width / 2 > SystemParameters.VirtualScreenWidth)
            {
                placement.normalPosition.left = (int)SystemParameters.VirtualScreenWidth - width;
                placement.normalPosition.right = placement.normalPosition.left + width;
            }

            // A negative top or left is clamped to 0, and the opposite side is shifted by the same
            // amount. For example, top -50 and bottom 350 become 0 and 400.
            if (position.top < 0)
            {
                placement.normalPosition.bottom -= position.top;
                placement.normalPosition.top = 0;
            }

            if (position.left < 0)
            {
                placement.normalPosition.right -= position.left;
                placement.normalPosition.left = 0;
            }
        }
        #endregion
    }
}
