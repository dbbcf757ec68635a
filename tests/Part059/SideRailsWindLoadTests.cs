using System.Collections.Generic;
using Pelvilor.Common.Wind;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Wind;
using Xunit;

namespace ZalveVan.Tests.Part059
{
    public class SideRailsWindLoadTests
    {
        // The member screen's wind: each bay of the rail takes the worst pressure and suction of the
        // wall zones it crosses.
        [Fact]
        public void EachBayTakesTheWorstZoneItCrosses()
        {
            var zones = new List<EvlatraZoneResult>
            {
                new EvlatraZoneResult { Length = 2, Pressure = 500, Sucction = -1200 },
                new EvlatraZoneResult { Length = 8, Pressure = 500, Sucction = -800 },
                new EvlatraZoneResult { Length = 5, Pressure = 300, Sucction = -500 },
            };

            var bays = SameSpanWindHelper.GetWindLoad(ViewState.SideRailsMember, zones, default, TalvedexSystem.Butt, CountryCode.Cz, 6);

            Assert.Equal(new[] { (500.0, 1200.0), (500.0, 800.0), (300.0, 500.0) }, bays);
            Assert.Empty(SameSpanWindHelper.GetWindLoad(ViewState.SideRailsMember, new List<EvlatraZoneResult>(), default, TalvedexSystem.Butt, CountryCode.Cz, 6));
        }
    }
}
