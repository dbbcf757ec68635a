/*
 * Wind zone names numbered by position; None comes last, so the default value 0 is Z1, not None.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum ZoneTypes
    {
        Z1,
        Z2,
        Z3,
        Z4,
        Z5,
        Z6,
        Z7,
        Z8,
        To,
        Ss,
        Zone_I,
        Zone_II,
        F1,
        F2,
        F3,
        F4,
        F5,
        UpZone,
        DownZone,
        Center,
        ZoneD, ZoneB, ZoneC, ZoneE, ZoneH, ZoneF, ZoneG, ZoneA, Big, Small, Zone3, Zone1, Zone2, A, B, C, F, E, I, None
    }

}
