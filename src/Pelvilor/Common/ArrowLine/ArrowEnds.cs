/*
 * Bit flags for which line ends carry an arrow; Both equals Start | End.
 */
using System;

namespace Pelvilor.Common.ArrowLine
{
    [Flags]
    public enum ArrowEnds
    {
        None = 0,
        Start = 1,
        End = 2,
        Both = 3
    }
}
