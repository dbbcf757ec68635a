/*
 * Stores a stress-strain diagram as a polygon with strain on X and stress on Y, plus cached
 * indices of its tension and compression yield points. Index 0 is returned as the compression end
 * and the last point as the tension end. Indices come from the caller or from matching given yield
 * stresses. An index of -1 is resolved on first read of the matching yield point, and that search
 * may insert a vertex into the diagram. GetStrainValue and GetStressValue interpolate linearly
 * along the first segment that brackets the requested value.
 */
using CI;
using CI.Geometry2D;
using CI.ServiceTypes.Concrete;
using System;
using System.Linq;
using System.Windows;


namespace AnalysisModelCreator
{

    public class ReinforcementDiagram : IReinforcementDiagram
    {
        #region Fields
        private IPolygon2D diagram;
        /// <summary>
        /// A value of -1 means not yet known; the yield point getters then compute it and store it
        /// here.
        /// </summary>
        private int yieldPointTensionInx;
        private int yieldPointCompressionInx;
        #endregion

        #region Constructors

        public ReinforcementDiagram(IPolygon2D diagram, int yieldPointTensionInx, int yieldPointCompressionInx)
        {
            // Wraps the given polygon in a new Polygon2D instead of keeping the caller's instance.
            this.diagram = new Polygon2D(diagram);
            this.yieldPointTensionInx = yieldPointTensionInx;
            this.yieldPointCompressionInx = yieldPointCompressionInx;
        }

        /// <summary>
        /// For each yield point, finds the lowest index whose stress (Y) lies within 0.1 of the
        /// yield point's Y; strain is not compared. An index stays -1 when nothing matches, leaving
        /// it to the lazy search. Example: with stresses [-435, 0, 435, 450] and a tension yield Y
        /// of 435.05, the tension index is 2.
        /// </summary>
        public static ReinforcementDiagram CreateReinforcementDiagram(IPolygon2D diagram, Point yieldPointTension, Point yieldPointCompression)
        {
            int inxTension = -1;
            int inxCompression = -1;
            for (int i = 0; i < diagram.Count; i++)
            {
                if (inxTension < 0)
                {
                    if (Extension.IsEqual(yieldPointTension.Y, diagram[i].Y, 0.1))
                    {
                        inxTension = i;
                    }
                }

                if (inxCompression < 0)
                {
                    if (Extension.IsEqual(yieldPointCompression.Y, diagram[i].Y, 0.1))
                    {
                        inxCompression = i;
                    }
                }
            }
            return new ReinforcementDiagram(diagram, inxTension, inxCompression);
        }
        #endregion

        #region Properties

        public IPolygon2D Diagram
        {
            get { return this.diagram; }
        }

        public int YieldPointTensionInx
        {
            get { return this.yieldPointTensionInx; }
        }

        public int YieldPointCompressionInx
        {
            get { return this.yieldPointCompressionInx; }
        }

        public Point YieldPointTension
        {
            get
            {
                // One search fills this index and also the compression index if that is still
                // unknown, so a later read of YieldPointCompression does not search again.
                if (yieldPointTensionInx < 0)
                {
                    GetYieldStressStrainInxs(out yieldPointTensionInx, out int tempInx);
                    if (yieldPointCompressionInx < 0)
                    {
                        yieldPointCompressionInx = tempInx;
                    }
                }
                return diagram[yieldPointTensionInx];
            }
        }

        public Point YieldPointCompression
        {
            get
            {
                // Mirrors YieldPointTension: computes the missing compression index and fills the
                // tension index too when it is still unknown.
                if (yieldPointCompressionInx < 0)
                {
                    GetYieldStressStrainInxs(out int tempInx, out yieldPointCompressionInx);
                    if (yieldPointTensionInx < 0)
                    {
                        yieldPointTensionInx = tempInx;
                    }
                }
                return diagram[yieldPointCompressionInx];
            }
        }

        public Point MaxPointTension
        {
            get
            {
                // A null or empty diagram yields the default Point (0, 0) instead of throwing.
                if (diagram == null || diagram.Count == 0)
                {
                    return new Point();
                }
                return diagram.Last();
            }
        }

        public Point MinPointCompression
        {
            get
            {
                if (diagram == null || diagram.Count == 0)
                {
                    return new Point();
                }
                return diagram[0];
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Gets the strain value according to stress
        /// </summary>
        /// <param name="stress"></param>
        /// <returns></returns>
        public double GetStrainValue(double stress)
        {
            if (diagram == null || diagram.Count == 0)
            {
                return double.NaN;
            }

            Rect bounds = diagram.Bounds;
            // A horizontal line at the requested stress, started at twice the diagram's left
            // bound.
            Point point = new Point(bounds.Left * 2.0, stress);
            Point end1 = diagram[0];
            for (int i = 1; i < diagram.Count; i++)
            {
                Point end2 = diagram[i];
                // Takes the first segment whose stress rises across the value from end1 to end2,
                // with a 1e-10 tolerance. A segment with falling stress never matches, and NaN
                // results when no segment brackets the value. Example: the segment (0, 0)-(0.002,
                // 400) with stress 200 gives strain 0.001.
                if (Extension.IsGreaterOrEqual(point.Y, end1.Y, 1e-10) && Extension.IsLesserOrEqual(point.Y, end2.Y, 1e-10))
                {
                    return GeomTools2D.LineIntersection(point, new Vector(1.0, 0.0), end1, end2 - end1).X;
                }
                else
                {
                    end1 = end2;
                }
            }
            return double.NaN;
        }

        /// <summary>
        /// Gets the stress value according to strain
        /// </summary>
        /// <param name="strain"></param>
        /// <returns></returns>
        public double GetStressValue(double strain)
        {
            if (diagram == null || diagram.Count == 0)
            {
                return double.NaN;
            }

            Rect bounds = diagram.Bounds;
            Point point = new Point(strain, bounds.Top);
            Point end1 = diagram[0];
            for (int i = 1; i < diagram.Count; ++i)
            {
                Point end2 = diagram[i];
                // Same walk over strain, taking the first segment with end1.X <= strain <= end2.X.
                // Example: the segment (0, 0)-(0.002, 400) with strain 0.001 gives stress 200.
                if (Extension.IsGreaterOrEqual(point.X, end1.X, 1e-10) && Extension.IsLesserOrEqual(point.X, end2.X, 1e-10))
                {
                    return GeomTools2D.LineIntersection(point, new Vector(0.0, 1.0), end1, end2 - end1).Y;
                }
                else
                {
                    end1 = end2;
                }
            }
            return double.NaN;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Gets the indexes of strain
        /// </summary>
        private void GetYieldStressStrainInxs(out int tensionInx, out int compressionInx)
        {
            // Both indices stay -1 for a null or empty diagram and for a side with no point beyond
            // the origin.
            tensionInx = -1;
            compressionInx = -1;
            double yieldY;
            double yieldYminus;

            // no diagram
            if (diagram == null || diagram.Count == 0)
            {
                return;
            }

            Rect bounds = diagram.Bounds;
            // The first vertex within 1e-7 of the origin anchors both searches, and the segment
            // from it to its neighbour gives the initial slope.
            Point point = diagram.FirstOrDefault(it => Extension.IsZero(it.X, 1e-07) && Extension.IsZero(it.Y, 1e-07));
            int zeroInx = diagram.IndexOf(point);

            // look up for yield stress
            if (zeroInx < diagram.Count - 1)
            {
                Point yieldPoint2 = diagram[zeroInx + 1];
                Vector yieldDir = yieldPoint2 - point;
                // A vertical first segment gives no usable slope, so the search throws instead of
                // building an offset line.
                if (Extension.IsZero(yieldDir.X, 1e-9)) // no sensfull yield
                {
                    throw new DivideByZeroException("No function of s-s diagram");
                }
                // The first point past the origin is the starting candidate. The loop replaces it
                // with any later point of higher stress until the offset line meets a segment.
                yieldY = yieldPoint2.Y;
                tensionInx = zeroInx + 1;

                yieldDir.Normalize();
                // The offset line runs parallel to the first segment but starts at strain 0.002.
                // Its length is twice bounds.Bottom, the largest stress.
                Point raySupport = new Point(0.002, 0);
                Vector rayDir = yieldDir * bounds.Bottom * 2;

                for (int i = zeroInx + 2; i < diagram.Count; i++)
                {
                    Point end1 = diagram[i - 1];
                    Point end2 = diagram[i];
                    Vector dir = end2 - end1;
                    if (end2.Y > yieldY)
                    {
                        yieldY = end2.Y;
                        tensionInx = i;
                    }

                    if (end1.Y > yieldY)
                    {
                        yieldY = end1.Y;
                        tensionInx = i - 1;
                    }

                    if (GeomTools2D.LineIntersection(raySupport, rayDir, end1, dir, out Point intersection, 1e-12) == IntersectionInfo.Intersection)
                    {
                        // A crossing within 5% of the segment length from either end reuses that
                        // vertex. Example: for a segment of length 20 the snap radius is 1, so a
                        // crossing 0.8 from end1 selects i - 1, while a crossing 5 from both ends
                        // is inserted.
                        if ((intersection - end1).Length <= dir.Length * 0.05)
                        {
                            tensionInx = i - 1;
                            break;
                        }
                        else if ((end2 - intersection).Length <= dir.Length * 0.05)
                        {
                            tensionInx = i;
                            break;
                        }
                        else
                        {
                            // The crossing lies on the line through end1 and end2 and becomes
                            // vertex i. It sits above the origin, so zeroInx and the compression
                            // search below stay valid.
                            diagram.Insert(i, intersection);
                            tensionInx = i;
                            break;
                        }
                    }
                }
            }

            // look down for yield stress
            if (zeroInx > 0)
            {
                Point yieldPoint1 = diagram[zeroInx - 1];
                Vector yieldDir = yieldPoint1 - point;
                if (Extension.IsZero(yieldDir.X, 1e-9)) // no sensfull yield
                {
                    throw new DivideByZeroException("No function of s-s diagram");
                }
                // Mirrors the tension search: walks from the origin toward index 0, keeps the
                // lowest stress as the candidate, and offsets the line to strain -0.002.
                yieldYminus = yieldPoint1.Y;
                compressionInx = zeroInx - 1;

                yieldDir.Normalize();
                Point raySupport = new Point(-0.002, 0);
                // bounds.Top is the smallest stress, so -bounds.Top * 2 scales the unit direction
                // of the first downward segment to twice that stress's magnitude.
                Vector rayDir = yieldDir * -bounds.Top * 2;

                for (int i = zeroInx - 2; i >= 0; --i)
                {
                    Point end1 = diagram[i + 1];
                    Point end2 = diagram[i];
                    Vector dir = end2 - end1;
                    if (end2.Y < yieldYminus)
                    {
                        yieldYminus = end2.Y;
                        compressionInx = i;
                    }
                    if (end1.Y < yieldYminus)
                    {
                        yieldYminus = end1.Y;
                        compressionInx = i + 1;
                    }
                    if (GeomTools2D.LineIntersection(raySupport, rayDir, end1, dir, out Point intersection, 1e-12) == IntersectionInfo.Intersection)
                    {
                        if ((intersection - end1).Length <= dir.Length * 0.05)
                        {
                            compressionInx = i + 1;
                            break;
                        }
                        else if ((end2 - intersection).Length <= dir.Length * 0.05)
                        {
                            compressionInx = i;
                            break;
                        }
                        else
                        {
                            // Inserting before the old point i+1 places the crossing between
                            // diagram[i] and it; the origin and tension points then shift by one,
                            // so the tension index found above is shifted as well.
                            diagram.Insert(i + 1, intersection);
                            compressionInx = i + 1;
                            if (tensionInx >= 0)
                            {
                                tensionInx++;
                            }
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
