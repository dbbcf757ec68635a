/*
 * Describes each span of a variable-span purlin. The virtual Type and Index members identify
 * whether a span is first, inner or last. KnownType lets a VariableSpan-typed member deserialize
 * as the first or last subclass. Index, WindPressure and WindUplift carry no DataMember, so they
 * are not serialized.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.DataModel.Purlins
{
    [DebuggerDisplay("Profile={Profile} ,Length={Length}, {Type}")]
    [DataContract]
    [KnownType(typeof(VariableSpanFirst))]
    [KnownType(typeof(VariableSpanLast))]
    public class VariableSpan
    {
        /// <summary>
        /// VariableSpanFirst and VariableSpanLast override only the getter. A value set on them is
        /// stored, but reading Index still returns their fixed number.
        /// </summary>
        public virtual int Index { get; set; }

        [DataMember]
        public double Length { get; set; }
        
        [DataMember]
        public double OverlapBeg { get; set; }
        
        [DataMember]
        public double OverlapEnd { get; set; }

        [DataMember]
        public string Profile { get; set; }
        
        [DataMember]
        public int Struts { get; set; }

        /// <summary>
        /// This and WindUplift are not DataMembers, so they reset to 0 after deserialization.
        /// </summary>
        public double WindPressure { get; set; }

        public double WindUplift { get; set; }

        public virtual SpanType Type => SpanType.Inner;
    }

    [DataContract]
    public sealed class VariableSpanFirst : VariableSpan
    {
        public const double DistanceBetweenReinfAndOverlap = 0.1;

        public override int Index => 0;

        [DataMember]
        public string Reinforcement { get; set; }

        public override SpanType Type => SpanType.First;
    }

    [DataContract]
    public sealed class VariableSpanLast : VariableSpan
    {
        /// <summary>
        /// Returns 7 however many spans the purlin actually has.
        /// </summary>
        public override int Index => 7;

        [DataMember]
        public string Reinforcement { get; set; }

        public override SpanType Type => SpanType.Last;
    }

    /// <summary>
    /// Derived cantilever types that are serialized carry these
    /// DataMembers.
    /// </summary>
    [DataContract]
    public class VariableSpanReinforced : VariableSpan
    {
        [DataMember]
        public string Reinforcement { get; set; }

        [DataMember]
        public double ReinforcementEndPosition { get; set; }
    }

    [DataContract]
    public sealed class VariableSpanFirstCantilever : VariableSpanReinforced
    {
        public override int Index => 0;

        public override SpanType Type => SpanType.First;
    }

    [DataContract]
    public sealed class VariableSpanLastCantilever : VariableSpanReinforced
    {
        /// <summary>
        /// Does not override Index, so it keeps the base settable value, unlike VariableSpanLast.
        /// </summary>
        public override SpanType Type => SpanType.Last;
    }
}
