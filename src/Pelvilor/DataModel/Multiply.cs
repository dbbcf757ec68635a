/*
 * Flags for load factors: six single bits from gamma to zero, with aliases in other casing and
 * Multiply names that give raw values, some of which combine bits.
 */
using System;

namespace Pelvilor.DataModel
{
    [Flags]
    public enum Multiply
    {
        gamma = 0b_000001,
        ξ     = 0b_000010,
        psi0  = 0b_000100,
        psi1  = 0b_001000,
        psi2  = 0b_010000,
        zero  = 0b_100000,
        Gamma = gamma,
        Jsi_fi = ξ,
        Psi0 = psi0,
        Psi1 = psi1,
        Psi2 = psi2,
        Multiply1 = 1,
        /// <summary>
        /// Multiply3 is 3, which is gamma | ξ; Multiply5 is 5, which is gamma | psi0.
        /// </summary>
        Multiply3 = 3,
        Multiply4 = 4,
        Multiply5 = 5,
        Multiply8 = 8,
        Multiply16 = 16,
        Multiply32 = 32,
        Multiply_1 = 1,
        Multiply_5 = 5,
        Multiply_8 = 8,
        Multiply_16 = 16,
        Multiply_32 = 32
    }
}
