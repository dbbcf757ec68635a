using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.SideRails;

namespace PurlinChecks
{
    /// <summary>
    /// Side-rail check of the sleeved system: like the butt system it gives one result per profile
    /// (the caller wraps them in SameSpanResultsSleevedButt), so it runs the bending check of
    /// SideRailBendingCheck at the Sleeved entry of the rail settings.
    /// </summary>
    internal sealed class SleevedSideRailCheck : SideRailBendingCheck
    {
        public SleevedSideRailCheck(SideRailsData2 data, IProfiles profiles) : base(data, profiles) { }

        protected override TalvedexSystem CladdingSystem => TalvedexSystem.Sleeved;
    }
}
