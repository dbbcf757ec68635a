using System;
using CI.SceneDrw2D;

namespace CI.Graph2D
{
    /// <summary>
    /// The points of one function of a graph axe, and its fill.
    /// </summary>
    public class FunctionGraph2D
    {
        public PointGraph2D[] Points { get; private set; } = new PointGraph2D[0];

        public Scene2D.Brush FillBrush { get; set; }

        internal int Add(PointGraph2D point)
        {
            var points = Points;
            Array.Resize(ref points, points.Length + 1);
            points[points.Length - 1] = point;
            Points = points;
            return points.Length - 1;
        }
    }
}
