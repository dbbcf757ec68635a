namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A bolt's hole in a plate where it is no standard round hole: its kind, its length as a multiple of
    /// the round hole (1 for a round one) and the slot's angle to the grid's x axis (rad).
    /// </summary>
    public interface ISlottedHoleProperties
    {
        BoltHoleType HoleType { get; }

        double SizeFactor { get; }

        double Angle { get; }
    }
}
