using System;
using System.Linq;

namespace Pelvilor.Common.Tabs
{
    public static class TabServiceExtensions
    {
        /// <summary>
        /// Obtain the first tab containing page of the type specified
        /// </summary>
        /// <param name="tabService">Tab service</param>
        /// <param name="page">Page to look for</param>
        /// <returns>Tab containing the given page</returns>
        public static ITab GetTabWithAPage(this ITabService tabService, Type page)
        {
            // returns the first tab that has
            // the active page of the given type
            return tabService.GetTabs()
                             .Where(x => x.CurrentPage?.View.GetType() == page)
                             .FirstOrDefault();
        }
    }
}
