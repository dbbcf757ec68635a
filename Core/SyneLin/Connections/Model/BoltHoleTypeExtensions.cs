namespace SyneLin.Connections.Model
{
    /// <summary>
    /// Whether a hole is slotted (short or long).
    /// </summary>
    public static class BoltHoleTypeExtensions
    {
        public static bool IsSlottedHole(this BoltHoleType holeType)
        {
            return holeType == BoltHoleType.ShortSlotted || holeType == BoltHoleType.Slotted;
        }
    }
}
