using System;

namespace Pelvilor.DataModel
{
    /// <summary>
    /// No member is 0, so default(Multiply) matches no named flag; members combine as bits, e.g.
    /// gamma | psi0 = 5.
    /// </summary>
    [Flags]
    public enum Multiply
    {
        gamma = 0b_000001,
        ξ     = 0b_000010,
        psi0  = 0b_000100,
        psi1  = 0b_001000,
        psi2  = 0b_010000,
        zero  = 0b_100000
    }
}
