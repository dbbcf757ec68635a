using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.Common.Wind
{
    /// <summary>
    /// Builds the wind zone lists that the modules show from the climate module's zone results.
    /// </summary>
    public static class WindZonesHelper
    {
        /// <summary>
        /// One entry for each zone name, in the order of the results; the suction ("minus") case of
        /// a zone shares the name of its base zone and so its entry. Value is the first result of
        /// that name.
        /// </summary>
        public static IEnumerable<ListItemData> GetWindZonesForPresentation(IEnumerable<EvlatraZoneResult> zones)
        {
            if (zones == null)
                return Enumerable.Empty<ListItemData>();
            return zones
                .GroupBy(GetZoneDisplayName)
                .Select(g => new ListItemData(g.First(), g.Key) { ToolTip = g.Key })
                .ToList();
        }

        /// <summary>
        /// The name under which the zone stands in the presentation list.
        /// </summary>
        public static string GetZoneDisplayName(EvlatraZoneResult zone)
        {
            return zone?.Name;
        }
    }
}
