// Stand-in for the WPF Shell Integration Library (Microsoft.Windows.Shell): its window commands,
// handed on to WPF's own System.Windows.SystemCommands.
using System.Windows;

namespace Microsoft.Windows.Shell
{
    public static class SystemCommands
    {
        public static void CloseWindow(Window window)
        {
            System.Windows.SystemCommands.CloseWindow(window);
        }

        public static void MinimizeWindow(Window window)
        {
            System.Windows.SystemCommands.MinimizeWindow(window);
        }
    }
}
