/*
 * Plain list of tabs serving as the concrete tab group.
 */
using System.Collections.Generic;
using Pelvilor.Common.Tabs;

namespace ZalveVan.Tabs;

internal class TabGroup : List<ITab>, ITabGroup, IEnumerable<ITab>, System.Collections.IEnumerable
{
}
