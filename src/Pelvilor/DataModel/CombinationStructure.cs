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
        /// <summary>
        /// The names the load case generators and the combination builders give their cases and
        /// combinations: one EN 1990 set serves the roof, wall and floor alike (each screen's
        /// available load cases pick its own), so each carries all three, as the combination
        /// editor filters them.
        /// </summary>
        A = Roof | Wall | Floor,
        A_STR_GEO = A,
        B = A,
        C = A,
        C_A_B_Line = A,
        MainPurlin = A,
        Spacer = A,
        PuffPurlin = A,
        Stabilized = A,
        Truss = A,
        Pitched = A,
        Parallel_Roof = A,
        Split = A,
        E = 1 << 17,
        KP = 1 << 18,
        Kombi = 1 << 19,
        Old = 1 << 20,
        Ruce = 1 << 21
    }
}
