namespace SyneLin.Connections.Model
{
    /// <summary>
    /// The kind of a bolt's hole in a plate.
    /// </summary>
    public enum BoltHoleType
    {
        Standard,
        OversizeRound,
        ShortSlotted,
        Slotted
    }
}
