/*
 * Creates and lists tabs, tracks the active one, registers listeners and forwards events; NewTab
 * defaults to no group and unpinned.
 */
using System.Collections.Generic;

namespace Pelvilor.Common.Tabs
{
    public interface ITabService
    {
        ITab ActiveTab { get; }

        ITab NewTab(ITabGroup tabGroup = null, bool isPinned = false);

        IList<ITab> GetTabs();

        void RegisterListener(ITabServiceListener tabAware);

        bool SendEvent(object arg);
    }
}
