namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A bolt's hole in a plate where it is no standard round hole.
    /// </summary>
    public class SlottedHoleProperties : ISlottedHoleProperties
    {
        public BoltHoleType HoleType { get; set; }

        public double SizeFactor { get; set; } = 1.0;

        public double Angle { get; set; }
    }
}
