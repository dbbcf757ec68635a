/*
 * Bit flags for how a connection is made, where WeldedAndBolted = Welded | Bolted = 3.
 */
using System;

namespace PrideZa.ConDesignProposer.Common
{
    [Flags]
    public enum ManufacturingTypes
    {
        NotSet = 0,
        Welded = 1,
        Bolted = 2,
        Cleat = 1 << 2,
        Anchoring = 1 << 3,
        Modification = 1 << 4,
        WeldedAndBolted = Welded | Bolted
    }
}
