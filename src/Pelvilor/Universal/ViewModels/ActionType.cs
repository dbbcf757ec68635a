/*
 * Named action kinds: cancel, calculation, a brief report, several load kinds, member editing, and
 * Roof, Floor, Wall, Single, Doubled and FasadeModel options.
 */
namespace Pelvilor.Universal.ViewModels
{
    public enum ActionType
    {
        Cancel,

        Calculate,

        BriefReport,

        WindLoad,

        SandwichPanel,

        FireResistance,

        MemberEdit,

        SnowLoad,

        SnowLoadBasic,

        PointLoad,

        Roof,

        Floor,

        Wall,

        Single,

        Doubled,

        FasadeModel
    }
}
