/*
 * Four check flags plus All, which sets all four bits; the values match the low bits of
 * DataModel.CheckedCond.
 */
using System;

namespace Pelvilor.DataModel.MezzanineFloors
{
    [Flags]
    public enum CheckedCond
    {
        None   = 0,
        C1     = 1 << 0,
        C2     = 1 << 1,
        C3     = 1 << 2,
        C1_0Struct = 1 << 3,
        All    = 0b_1111
    }
}
