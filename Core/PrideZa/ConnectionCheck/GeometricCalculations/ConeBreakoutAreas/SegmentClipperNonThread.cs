using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas
{
    /// <summary>
    /// The length of a concrete edge that the anchors' cones cover: each anchor, at its position
    /// along the edge, covers the factor times its edge distance to either side; the covered pieces
    /// are joined and cut to the edge's length.
    /// </summary>
    public class SegmentClipperNonThread
    {
        private readonly double length;
        private readonly double factor;
        private readonly List<(double From, double To)> pieces = new List<(double From, double To)>();

        public SegmentClipperNonThread(ISegment3D segment, double factor)
        {
            length = GeomOperation.GetLength(segment);
            this.factor = factor;
        }

        /// <summary>Adds each anchor's position along the edge with its edge distance.</summary>
        public void AddRelativePositions(IDictionary<double, double> positionsWithDistances)
        {
            foreach (KeyValuePair<double, double> p in positionsWithDistances)
            {
                pieces.Add((Math.Max(0.0, p.Key - factor * p.Value), Math.Min(length, p.Key + factor * p.Value)));
            }
        }

        public double GetClippedLength()
        {
            double total = 0.0, end = double.NegativeInfinity;
            foreach (var piece in pieces.Where(p => p.To > p.From).OrderBy(p => p.From))
            {
                double from = Math.Max(piece.From, end);
                if (piece.To > from)
                {
                    total += piece.To - from;
                }
                end = Math.Max(end, piece.To);
            }
            return total;
        }
    }
}
