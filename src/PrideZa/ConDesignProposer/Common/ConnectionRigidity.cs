using System;

namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>
    /// Enum to define connection rigidity specific to axis of bearing member
    /// </summary>
    [Flags]
    public enum ConnectionRigidity
    {
        /// <summary>
        /// Zero, so HasFlag(NotSpecified) is always true; compare with equality instead.
        /// </summary>
        NotSpecified = 0,

        /// <summary>
        /// Each axis has rigid, semi-rigid and pin bits; the combined members below OR one bit from
        /// each axis, e.g. RigidConnectionBending = 1 | 8 = 9.
        /// </summary>
        StrongAxisRigid = 1,

        StrongAxisSemiRigid = 1 << 1,

        StrongAxisPin = 1 << 2,

        WeakAxisRigid = 1 << 3,

        WeakAxisSemiRigid = 1 << 4,

        WeakAxisPin = 1 << 5,

        /// <summary>
        /// Combines rigid connection on both axis
        /// </summary>
        RigidConnectionBending = StrongAxisRigid | WeakAxisRigid,

        /// <summary>
        /// Combines semi-rigid connection on both axis
        /// Default Eurocode type
        /// </summary>
        SemiRigidConnectionBending = StrongAxisSemiRigid | WeakAxisSemiRigid,

        /// <summary>
        /// Combines pin connection on both axis
        /// </summary>
        PinConnectionBending = StrongAxisPin | WeakAxisPin
    }
}
