using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas
{
    /// <summary>
    /// A group of anchors in one concrete block that act together: their tension and its
    /// eccentricity, their spacings and their distances to the block's edges, all in the block's
    /// plane (its system's XY).
    /// </summary>
    public class AnchorBatch
    {
        public IList<AnchorGeometry> ListOfAnchorGeoms { get; } = new List<AnchorGeometry>();

        /// <summary>The group's tension (the sum of its anchors' positive axial forces).</summary>
        public double Ft { get; private set; }

        public double SxAnc { get; private set; }

        public double SyAnc { get; private set; }

        public double eNx { get; private set; }

        public double eNy { get; private set; }

        /// <summary>The group's centroid in the block's plane.</summary>
        public double cX => ListOfAnchorGeoms.Count == 0 ? 0.0 : ListOfAnchorGeoms.Average(a => a.FlattenPositionInGCS.X);

        public double cY => ListOfAnchorGeoms.Count == 0 ? 0.0 : ListOfAnchorGeoms.Average(a => a.FlattenPositionInGCS.Y);

        public void AddAnchorGeom(AnchorGeometry anchorGeometry)
        {
            ListOfAnchorGeoms.Add(anchorGeometry);
        }

        public void CalculateIntegralAxialForces(int loadCaseId)
        {
            Ft = ListOfAnchorGeoms.Sum(a => Math.Max(0.0, a.GetInternalForce(loadCaseId)?.N ?? 0.0));
        }

        /// <summary>The largest distances between the group's anchors along X and along Y.</summary>
        public void CalculateAnchorsSpacing()
        {
            SxAnc = ListOfAnchorGeoms.Count < 2 ? 0.0 : ListOfAnchorGeoms.Max(a => a.FlattenPositionInGCS.X) - ListOfAnchorGeoms.Min(a => a.FlattenPositionInGCS.X);
            SyAnc = ListOfAnchorGeoms.Count < 2 ? 0.0 : ListOfAnchorGeoms.Max(a => a.FlattenPositionInGCS.Y) - ListOfAnchorGeoms.Min(a => a.FlattenPositionInGCS.Y);
        }

        /// <summary>
        /// The smallest distance between neighbouring anchors of the group; false when the group has
        /// one anchor.
        /// </summary>
        public bool CalculateAnchorsSpacing_BlowOut(out double spacing)
        {
            spacing = 0.0;
            if (ListOfAnchorGeoms.Count < 2)
            {
                return false;
            }

            spacing = double.MaxValue;
            for (int i = 0; i < ListOfAnchorGeoms.Count; i++)
            {
                for (int j = i + 1; j < ListOfAnchorGeoms.Count; j++)
                {
                    double d = Distance(ListOfAnchorGeoms[i].FlattenPositionInGCS, ListOfAnchorGeoms[j].FlattenPositionInGCS);
                    if (d > 1e-9)
                    {
                        spacing = Math.Min(spacing, d);
                    }
                }
            }

            return spacing < double.MaxValue;
        }

        /// <summary>The group's smallest distance to the edge.</summary>
        public double CalculateBlowOutC1Distance(ISegment3D segment)
        {
            return ListOfAnchorGeoms.Min(a => a.GetEdgeDistance(segment) ?? double.MaxValue);
        }

        /// <summary>The group's smallest distance to the block's other edges.</summary>
        public double CalculateBlowOutC2Distance(ISegment3D segment)
        {
            return ListOfAnchorGeoms.SelectMany(a => a.EdgeDistances.Where(e => !ReferenceEquals(e.Key, segment)).Select(e => e.Value)).DefaultIfEmpty(0.0).Min();
        }

        /// <summary>
        /// The eccentricity of the group's tension from its centroid, along X and Y; zero when the
        /// group carries no tension.
        /// </summary>
        public void CalculateTensionForceEccentricity(int loadCaseId)
        {
            double sum = 0.0, sx = 0.0, sy = 0.0;
            foreach (AnchorGeometry a in ListOfAnchorGeoms)
            {
                double n = Math.Max(0.0, a.GetInternalForce(loadCaseId)?.N ?? 0.0);
                sum += n;
                sx += n * a.FlattenPositionInGCS.X;
                sy += n * a.FlattenPositionInGCS.Y;
            }

            eNx = sum > 0.0 ? Math.Abs(sx / sum - cX) : 0.0;
            eNy = sum > 0.0 ? Math.Abs(sy / sum - cY) : 0.0;
        }

        private static double Distance(IPoint3D a, IPoint3D b)
        {
            return Math.Sqrt(Math.Pow(a.X - b.X, 2) + Math.Pow(a.Y - b.Y, 2));
        }
    }
}
