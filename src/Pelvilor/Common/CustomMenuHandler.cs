/*
 * Replaces the browser's right-click menu with a single Print entry. Returning false from the
 * command and run callbacks leaves both the execution of Print and the display of the menu to
 * CEF's default handling.
 */
using CefSharp;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common
{
    class CustomMenuHandler : IContextMenuHandler
    {
        public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            // Clearing first removes every built-in entry, so the menu holds only the localized
            // Print label followed by an ellipsis.
            model.Clear();
            model.AddItem(CefMenuCommand.Print, Resources.Properties.Resources.PrintTT + "...");
        }

        public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return false;
        }

        public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {

        }

        public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            return false;
        }
    }
}
