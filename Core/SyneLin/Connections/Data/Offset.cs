namespace SyneLin.Connections.Data
{
    /// <summary>
    /// The offsets of an outline's four sides (a foundation block's beyond its base plate).
    /// </summary>
    public class Offset
    {
        public double Bottom { get; set; }

        public double Left { get; set; }

        public double Right { get; set; }

        public double Top { get; set; }
    }
}
