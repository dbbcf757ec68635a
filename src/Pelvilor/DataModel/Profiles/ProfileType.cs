/*
 * Marks profile families as bits of a 64-bit value, so one field can hold several at once; for
 * example, C | SHS = 40.
 */
using System;

namespace Pelvilor.DataModel.Profiles
{
    [Flags]
    public enum ProfileType : long
    {
        None   = 0,
        Z      = 1 << 0,
        E      = 1 << 1,
        M      = 1 << 2,
        C      = 1 << 3,
        Cp     = 1 << 4,
        SHS    = 1 << 5,
        F      = 1 << 6,
        FU     = 1 << 7,
        I      = 1 << 10,
        Metal  = 1 << 11,
        Plugin = 1 << 12,
        CZsigmapodle = 1 << 13,
        LATT90or135 = 1 << 14,
        Trapezoidal = 1 << 15,
        Profil_Unika_54_100_1900_KPZ = 1 << 16,
        U_235_260_Ceed = 1 << 17,
        U_235_260 = 1 << 18,
        U_335_350_Ceed = 1 << 19,
        U_335_350 = 1 << 20,
        U_Other = 1 << 21,
        Z_Other = 1 << 22,
        Universal = 1 << 23,
        UChannel = 1 << 24,
        Sigma = 1 << 25,
        R = 1 << 26,
        Free = 1 << 27,
        Quarter = 1 << 28,
        /// <summary>
        /// ~None on a long sets all 64 bits, so All, and Any with it, is -1 and contains every
        /// flag.
        /// </summary>
        All = ~None,
        Any = All,
        /// <summary>
        /// 1L keeps these shifts in 64 bits; bit 32 cannot be reached with an int shift.
        /// </summary>
        OrderRightLeft = 1L << 31,
        PFS = 1L << 32,
        /// <summary>
        /// Round, Hat, Joist and AISC take the free bits 29, 8, 9 and 30, so no two flags share a
        /// bit.
        /// </summary>
        Round = 1 << 29,
        Hat = 1 << 8,
        Joist = 1 << 9,
        AISC = 1 << 30
    }


}
