/*
 * Wraps any view object as a tab page with the default module state and context.
 */
using System.Windows;

namespace Pelvilor.Common.Tabs
{
    public class DefaultTabPage : AbstractTabPage
    {
        public DefaultTabPage(object view)
        {
            View = view;
            Initialize();
        }
    }
}
