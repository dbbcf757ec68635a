/*
 * Bit flags for general plate kinds, so for example Rib | Doubler gives 5.
 */
using System;

namespace PrideZa.ConDesignProposer.Common
{
    [Flags]
    public enum GeneralPlateType
    {
        None = 0,
        Rib = 1,
        Widener = 1 << 1,
        Doubler = 1 << 2
    }
}
