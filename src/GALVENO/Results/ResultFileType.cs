/*
 * A flags enum in which each S value has its own bit, so values can be combined with bitwise OR.
 */
using System;

namespace GALVENO.Results
{
    [Flags]
    public enum ResultFileType
    {
        S01 = 1 << 00,
        S02 = 1 << 01,
        S03 = 1 << 02,
        S04 = 1 << 03,
        S05 = 1 << 04,
        S06 = 1 << 05,
        S07 = 1 << 06,
        S08 = 1 << 07,
        S99 = 1 << 08,
        /// <summary>
        /// All sets the nine bits 0 through 8, which equals 511.
        /// </summary>
        All = S01 | S02 | S03 | S04 | S05 | S06 | S07 | S08 | S99,
    }
}
