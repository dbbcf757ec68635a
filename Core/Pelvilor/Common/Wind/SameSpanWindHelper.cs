using System;
using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.Common.Wind
{
    /// <summary>
    /// Wind loads of a member's bays from the wind zones along its wall.
    /// </summary>
    public static class SameSpanWindHelper
    {
        /// <summary>
        /// One (pressure, uplift) pair per bay of length bayLength, from the wall's start to the end of
        /// its zones: each bay takes the largest pressure and the largest suction (as a positive
        /// uplift) of the zones it overlaps. No zones, or no bay length, give no bays.
        /// </summary>
        public static IList<(double pressure, double uplift)> GetWindLoad(ViewState viewState, IList<EvlatraZoneResult> zones, RadioButtonsRoofType roofType,
            TalvedexSystem system, CountryCode countryCode, double bayLength)
        {
            var result = new List<(double pressure, double uplift)>();
            double total = zones?.Sum(z => z.Length) ?? 0;
            for (double start = 0; bayLength > 0 && start < total - 1e-9; start += bayLength)
            {
                double position = 0, pressure = 0, uplift = 0;
                foreach (var zone in zones)
                {
                    if (position < start + bayLength && position + zone.Length > start)
                    {
                        pressure = Math.Max(pressure, zone.Pressure);
                        uplift = Math.Max(uplift, Math.Abs(zone.Sucction));
                    }
                    position += zone.Length;
                }
                result.Add((pressure, uplift));
            }
            return result;
        }
    }
}
