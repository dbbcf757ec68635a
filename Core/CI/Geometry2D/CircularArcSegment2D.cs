using System.Windows;

namespace CI.Geometry2D
{
    /// <summary>
    /// A circular arc segment of a 2D polyline: it runs from the end of the previous segment through
    /// Point to EndPoint.
    /// </summary>
    public class CircularArcSegment2D : ISegment2D
    {
        public CircularArcSegment2D(Point endPoint, Point point)
        {
            EndPoint = endPoint;
            Point = point;
        }

        public Point EndPoint { get; set; }

        /// <summary>
        /// A point of the arc between its start and its end.
        /// </summary>
        public Point Point { get; set; }

        /// <summary>
        /// The point at relativePosition (0 to 1) of the arc's length, the arc starting at begPoint.
        /// Three points on one line give the straight segment from begPoint to EndPoint.
        /// </summary>
        public Point GetPointOnSegment(ref Point begPoint, double relativePosition)
        {
            Point a = begPoint, b = Point, c = EndPoint;
            double d = 2.0 * ((a.X * (b.Y - c.Y)) + (b.X * (c.Y - a.Y)) + (c.X * (a.Y - b.Y)));
            if (System.Math.Abs(d) < 1e-12)
            {
                return a + ((c - a) * relativePosition);
            }

            double a2 = (a.X * a.X) + (a.Y * a.Y), b2 = (b.X * b.X) + (b.Y * b.Y), c2 = (c.X * c.X) + (c.Y * c.Y);
            Point center = new Point(
                ((a2 * (b.Y - c.Y)) + (b2 * (c.Y - a.Y)) + (c2 * (a.Y - b.Y))) / d,
                ((a2 * (c.X - b.X)) + (b2 * (a.X - c.X)) + (c2 * (b.X - a.X))) / d);
            double radius = (a - center).Length;
            double startAngle = System.Math.Atan2(a.Y - center.Y, a.X - center.X);

            // The counter-clockwise sweep to the end is taken when it passes the middle point,
            // else the clockwise one.
            double sweep = CounterClockwise(startAngle, System.Math.Atan2(c.Y - center.Y, c.X - center.X));
            if (CounterClockwise(startAngle, System.Math.Atan2(b.Y - center.Y, b.X - center.X)) > sweep)
            {
                sweep -= 2.0 * System.Math.PI;
            }

            double angle = startAngle + (sweep * relativePosition);
            return new Point(center.X + (radius * System.Math.Cos(angle)), center.Y + (radius * System.Math.Sin(angle)));
        }

        private static double CounterClockwise(double from, double to)
        {
            double sweep = to - from;
            while (sweep < 0.0)
            {
                sweep += 2.0 * System.Math.PI;
            }

            return sweep;
        }
    }
}
