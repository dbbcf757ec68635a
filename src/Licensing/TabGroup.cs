/*
 * An ordinary list of tabs that also serves as a tab group.
 */
namespace Licensing
{
    using System.Collections.Generic;
    using Pelvilor.Common.Tabs;

    internal sealed class TabGroup : List<ITab>, ITabGroup
    {
    }
}
