using System;

namespace Pelvilor.DataModel
{
    /// <summary>
    /// Bit values let one field hold several structures, such as Roof | Wall = 3; default 0 matches
    /// no member.
    /// </summary>
    [Flags]
    public enum CombinationStructure
    {
        Roof = 1,
        Wall = 2,
        Floor = 4,
        ROOF = Roof,
        WALL = Wall,
        FLOOR = Floor,
        A = 1 << 3,
        A_STR_GEO = 1 << 4,
        B = 1 << 5,
        C = 1 << 6,
        C_A_B_Line = 1 << 7,
        MainPurlin = 1 << 8,
        Spacer = 1 << 9,
        PuffPurlin = 1 << 10,
        Stabilized = 1 << 11,
        Truss = 1 << 12,
        Pitched = 1 << 13,
        Parallel_Roof = 1 << 14,
        Split = 1 << 15,
        Skylight = 1 << 16,
        E = 1 << 17,
        KP = 1 << 18,
        Kombi = 1 << 19,
        Old = 1 << 20,
        Ruce = 1 << 21,
        BuildingStructure = 1 << 22,
        WithoutEquipment = 1 << 23,
        OnePelvilor = 1 << 24,
        TwoPelvilorsTrimmer = 1 << 25,
        TwoPelvilors = 1 << 26,
        SGN = 1 << 27,
        BasicWithAccidentalAND = 1 << 28
    }
}
