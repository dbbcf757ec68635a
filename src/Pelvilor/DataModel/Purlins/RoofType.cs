/*
 * Purlin roof kinds numbered from 0; Snow.RoofTypes and Wind.RadioButtonsRoofType are separate
 * enums.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum RoofType
    {
        RegularSlope,   SteepSlope,
        Flat, MonoPitchedRoof, PitchedRoof, SpecialMetal, TrapezeSheeting, ConstantHeight, CantileverRoof, DEPSWithTwoMembers, TrapezoidalWith3Waves,
        Single
    }
}
