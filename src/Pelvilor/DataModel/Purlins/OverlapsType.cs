/*
 * Overlap options numbered from 0, so Standard is the default.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum OverlapsType
    {
        Standard,
        ModifStandard,
        UserInput,
        Ignore,
        Cut,
        Yes_IndependentMembers
    }
}
