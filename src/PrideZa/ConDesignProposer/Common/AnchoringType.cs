/*
 * Bit flags for anchoring parts, so one value can combine several, e.g. BasePlate | AnchorBolt =
 * 3.
 */
using System;

namespace PrideZa.ConDesignProposer.Common
{
    [Flags]
    public enum AnchoringType
    {
        None = 0,
        BasePlate = 1,
        AnchorBolt = 1 << 1,
        Reinforcement = 1 << 2,
        HeadedStuds = 1 << 3,
        GeneralAnchor = 1 << 4
    }
}
