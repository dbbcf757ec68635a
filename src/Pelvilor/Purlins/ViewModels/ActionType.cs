/*
 * Names the actions purlins view models tell apart, from cancel and calculate through reports,
 * load inputs and profile settings.
 */
namespace Pelvilor.Purlins.ViewModels
{
    public enum ActionType
    {
        /// <summary>
        /// No values are set, so Cancel is 0 and each member counts up by one; inserting a member
        /// renumbers those after it.
        /// </summary>
        Cancel,
        Calculate,
        SetAllProfiles,
        SetAllStruts,
        BriefReport,
        DetailedReport,
        WindLoad,
        Cantilever,
        UseToSameSpan,
        Import,
        ChangeOverlapType,
        ChangeStrutsType, 
        SandwichPanel,
        FireResistance,
        Eaves,
        SnowLoad,
        SnowLoadBasic,
        SnowLoadRight,
        PointLoad,
        WindLoadBase,
        DoubleBendingInfo
    }
}
