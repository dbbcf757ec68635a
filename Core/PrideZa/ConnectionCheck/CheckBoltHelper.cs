using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck
{
    /// <summary>
    /// Bolt geometry the codes' bolt checks and detailing take: each bolt's grip length, and its
    /// distance to each plate's edge across the direction of its shear.
    /// </summary>
    public static class CheckBoltHelper
    {
        /// <summary>The thickness of the plates each connector clamps.</summary>
        public static IDictionary<int, double> GetConnectorGripLengths(IEnumerable<IOpenGrid> grids)
        {
            var result = new Dictionary<int, double>();
            foreach (IOpenGrid grid in grids)
            {
                double grip = grid.ConnectedParts.Sum(p => p.Plate.Thickness);
                foreach (IConnector connector in grid.Fasteners)
                {
                    result[connector.UniqueId] = grip;
                }
            }
            return result;
        }

        /// <summary>
        /// Each bolt's distance (from its centre) to the edge of each plate it passes through, in the
        /// plate's plane across the bolt's shear in the load case (the nearer side); a bolt without
        /// shear takes its nearest edge.
        /// </summary>
        public static IDictionary<int, IList<double>> EdgeDistancesPerpendicularToShearDirections(IEnumerable<IOpenConnectorGrid> grids, BoltInternalForces forces, IDictionary<int, IMatrix44> boltsLCS)
        {
            return Distances(grids, forces, boltsLCS);
        }

        /// <summary>As for bolts, for anchors in their base plates.</summary>
        public static IDictionary<int, IList<double>> AnchorEdgeDistancesPerpendicularToShearDirections(IEnumerable<IOpenAnchorGrid> grids, BoltInternalForces forces, IDictionary<int, IMatrix44> boltsLCS)
        {
            return Distances(grids, forces, boltsLCS);
        }

        /// <summary>
        /// Each bolt's distances for its bearing in the load case: to the edge of each plate it passes through
        /// along the line of its shear (the nearer side; its nearest edge without shear), and to the nearest bolt
        /// of its grid on that line (less than its hole's diameter across it; none without shear).
        /// </summary>
        public static BearingGeometryData BearingGeometry(IEnumerable<IOpenGrid> grids, BoltInternalForces forces, IDictionary<int, IMatrix44> boltsLCS)
        {
            var data = new BearingGeometryData { EdgeDistancesByBoltID = Distances(grids, forces, boltsLCS, true) };
            foreach (IOpenGrid grid in grids)
            {
                foreach (IConnector connector in grid.Fasteners)
                {
                    Vector3D along = Shear(grid, connector, forces, boltsLCS).Normalize;
                    var spacings = new List<double>();
                    foreach (IConnector other in grid.Fasteners.Where(c => c != connector && along.Magnitude > 0.0))
                    {
                        double dx = other.PositionInGrid.X - connector.PositionInGrid.X, dy = other.PositionInGrid.Y - connector.PositionInGrid.Y;
                        if (Math.Abs(dx * along.DirectionY - dy * along.DirectionX) < connector.Properties.BoreHole)
                        {
                            spacings.Add(Math.Abs(dx * along.DirectionX + dy * along.DirectionY));
                        }
                    }
                    data.InternalDistancesByBoltID[connector.UniqueId] = spacings.Count > 0 ? new List<double> { spacings.Min() } : spacings;
                }
            }
            return data;
        }

        /// <summary>The bolt's shear in the load case (its first shear plane's) in its grid's system; none without forces.</summary>
        private static Vector3D Shear(IOpenGrid grid, IConnector connector, BoltInternalForces forces, IDictionary<int, IMatrix44> boltsLCS)
        {
            Vector3D shear = new Vector3D(0, 0, 0);
            if (forces != null && forces.BoltsForces.TryGetValue(connector.UniqueId, out BoltInternalForcesShearPlanes planes) && planes.Count > 0
                && boltsLCS != null && boltsLCS.TryGetValue(connector.UniqueId, out IMatrix44 lcs))
            {
                shear = grid.LCS.TransformToLCS(lcs.TransformToGCS(new Vector3D(0, planes[0].Qy, planes[0].Qz)));
            }
            return new Vector3D(shear.DirectionX, shear.DirectionY, 0);
        }

        private static IDictionary<int, IList<double>> Distances(IEnumerable<IOpenGrid> grids, BoltInternalForces forces, IDictionary<int, IMatrix44> boltsLCS, bool alongShear = false)
        {
            var result = new Dictionary<int, IList<double>>();
            foreach (IOpenGrid grid in grids)
            {
                foreach (IConnector connector in grid.Fasteners)
                {
                    Vector3D shear = Shear(grid, connector, forces, boltsLCS);
                    Vector3D across = alongShear ? shear.Normalize : new Vector3D(-shear.DirectionY, shear.DirectionX, 0).Normalize;
                    var distances = new List<double>();
                    foreach (IOpenConnectorGridPart part in grid.ConnectedParts)
                    {
                        distances.Add(Distance(part.Plate, grid.LCS, connector.PositionInGrid, across));
                    }
                    result[connector.UniqueId] = distances;
                }
            }
            return result;
        }

        /// <summary>The nearer distance from the point to the plate's outline along the direction, both ways (with no direction, the nearest edge).</summary>
        private static double Distance(IOpenPlate plate, IMatrix44 gridLCS, IPoint3D point, Vector3D direction)
        {
            if (plate.Geometry?.Outline == null)
            {
                return double.NaN;
            }

            double best = double.MaxValue;
            foreach (ISegment3D segment in plate.Geometry.Outline.Segments)
            {
                IPoint3D a = gridLCS.TransformToLCS(segment.StartPoint), b = gridLCS.TransformToLCS(segment.EndPoint);
                double ex = b.X - a.X, ey = b.Y - a.Y;
                if (direction.Magnitude == 0.0)
                {
                    double length = Math.Sqrt(ex * ex + ey * ey);
                    if (length > 0.0)
                    {
                        best = Math.Min(best, Math.Abs(ex * (point.Y - a.Y) - ey * (point.X - a.X)) / length);
                    }
                    continue;
                }

                // point + t * direction = a + u * (b - a)
                double det = direction.DirectionX * -ey - direction.DirectionY * -ex;
                if (Math.Abs(det) < 1e-12)
                {
                    continue;
                }
                double rx = a.X - point.X, ry = a.Y - point.Y;
                double t = (rx * -ey - ry * -ex) / det;
                double u = (direction.DirectionX * ry - direction.DirectionY * rx) / det;
                if (u >= -1e-9 && u <= 1.0 + 1e-9)
                {
                    best = Math.Min(best, Math.Abs(t));
                }
            }
            return best == double.MaxValue ? double.NaN : best;
        }
    }
}
