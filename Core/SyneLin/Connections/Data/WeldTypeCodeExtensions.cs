namespace SyneLin.Connections.Data
{
    /// <summary>
    /// The families a weld's kind belongs to.
    /// </summary>
    public static class WeldTypeCodeExtensions
    {
        public static bool IsFillet(this WeldTypeCode weldType) => (weldType & (WeldTypeCode.Fillet | WeldTypeCode.DoubleFillet)) != 0;

        /// <summary>A fillet on one side only.</summary>
        public static bool IsOneSideFillet(this WeldTypeCode weldType) => weldType.HasFlag(WeldTypeCode.Fillet) && !weldType.HasFlag(WeldTypeCode.DoubleFillet);

        /// <summary>A partial penetration butt weld.</summary>
        public static bool IsPJP(this WeldTypeCode weldType) => weldType.HasFlag(WeldTypeCode.PartialPenetrationButt);

        /// <summary>A full penetration butt weld (which the checks take as strong as the joined parts).</summary>
        public static bool IsButtWeld(this WeldTypeCode weldType) => weldType.HasFlag(WeldTypeCode.Butt);

        /// <summary>A weld on the rear side of the joint.</summary>
        public static bool IsRear(this WeldTypeCode weldType) => (weldType & (WeldTypeCode.PjpRear | WeldTypeCode.FilletRear)) != 0;

        /// <summary>A partial penetration weld from one side only.</summary>
        public static bool IsOneSidePJP(this WeldTypeCode weldType) => weldType.IsPJP() && !weldType.HasFlag(WeldTypeCode.PjpRear);
    }
}
