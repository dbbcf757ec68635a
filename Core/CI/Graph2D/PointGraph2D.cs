namespace CI.Graph2D
{
    /// <summary>
    /// A point of a graph function: its station, value and label settings.
    /// </summary>
    public struct PointGraph2D
    {
        public double X { get; set; }
        public double Y { get; set; }
        public int Side { get; set; }
        public bool ExLabels { get; set; }
        public object Tag { get; set; }

        public void Set(double x, double y, int side, bool exLabels, object tag)
        {
            X = x;
            Y = y;
            Side = side;
            ExLabels = exLabels;
            Tag = tag;
        }
    }
}
