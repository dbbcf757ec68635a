using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// The kinds of a plate under the names the analysis and checks read them: the plate kinds of
    /// <see cref="ConnectionPartType"/> (one kind, under both names).
    /// </summary>
    public static class PartType
    {
        public const ConnectionPartType Undefined = ConnectionPartType.Unknown;
        public const ConnectionPartType General = ConnectionPartType.General;
        public const ConnectionPartType Circular = ConnectionPartType.Circular;
        public const ConnectionPartType ArcSegment = ConnectionPartType.ArcSegment;
        public const ConnectionPartType BeamArc = ConnectionPartType.BeamArc;
        public const ConnectionPartType RodWeld = ConnectionPartType.RodWeld;
        public const ConnectionPartType RetainedPerpendicular = ConnectionPartType.RetainedPerpendicular;
    }
}
