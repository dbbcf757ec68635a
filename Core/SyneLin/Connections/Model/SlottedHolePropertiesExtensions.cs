namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A hole's values where a bolt's hole in a plate may be standard (no slotted hole properties).
    /// </summary>
    public static class SlottedHolePropertiesExtensions
    {
        public static BoltHoleType GetHoleType(this ISlottedHoleProperties hole) => hole?.HoleType ?? BoltHoleType.Standard;

        public static bool IsSlottedHole(this ISlottedHoleProperties hole) => hole.GetHoleType().IsSlottedHole();

        public static double GetSizeFactorOrDefault(this ISlottedHoleProperties hole) => hole?.SizeFactor ?? 1.0;

        public static double GeAngleOrDefault(this ISlottedHoleProperties hole) => hole?.Angle ?? 0.0;
    }
}
