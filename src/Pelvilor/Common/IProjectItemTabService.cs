/*
 * Opens a project item as a tab page and supplies the home tab.
 */
using Pelvilor.Common.Tabs;

namespace Pelvilor.Common
{
    public interface IProjectItemTabService
    {
        ITabPage Open(IProjectItem projectItem);

        ITab GetOrCreateHomeTab();
    }
}
