/*
 * Flag set of checks built from four low bits, an All mask over them and three high bits; several
 * names are aliases for the same low bit.
 */
using System;

namespace Pelvilor.DataModel
{
    [Flags]
    public enum CheckedCond
    {
        None   = 0,
        C1     = 1 << 0,
        C2     = 1 << 1,
        C3     = 1 << 2,
        C1_0Struct = 1 << 3,
        /// <summary>
        /// All is 0b1111, the four low bits only, so bit 7 and bits 18 to 20 stay outside it.
        /// </summary>
        All    = 0b_1111,
        Slenderness = C1,
        MomentRatio = C2,
        Restraint = C3,
        Struts = C1_0Struct,
        ToIndependentWebsChecked = C1,
        ShearBuckling = C3,
        LoadNotIntroduced = C1_0Struct,
        Snizit_Lcr_na_0_9_vzdalenosti_prurazu = 1 << 7,
        WindowDeflectionActive = 1 << 18,
        ProfileUsageActive = 1 << 19,
        DeflectionActive = 1 << 20
    }

}
