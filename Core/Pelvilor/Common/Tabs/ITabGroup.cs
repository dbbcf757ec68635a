using System.Collections.Generic;

namespace Pelvilor.Common.Tabs
{
    /// <summary>
    /// The tabs opened from one another; a tab closes alone or with the others of its group.
    /// </summary>
    public interface ITabGroup : IEnumerable<ITab>
    {
    }
}
