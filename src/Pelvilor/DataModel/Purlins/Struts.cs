/*
 * Flags for five struts on bits 0 to 4; Error is -1, which sets every bit.
 */
using System;

namespace Pelvilor.DataModel.Purlins
{
    [Flags]
    public enum Struts
    {
        Nil = 0,
        S0  = 1 << 0,
        S1 = 1 << 1,
        S2  = 1 << 2,
        S3  = 1 << 3,
        S4  = 1 << 4,
        Error = -1
    }
}
