/*
 * Geometry helpers for bolt detailing. They move connector positions between grid coordinate
 * systems, measure the distance from a connector to a plate edge for circular and general
 * outlines, and round and compare spacings against limits using DetailingTolerance.BoltDistance.
 */
using CI;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheck.Detailing
{
    internal static class ConnectorDetailingHelper
    {
        /// <summary>
        /// Maps the connector's grid position to global coordinates through its own grid matrix,
        /// then into connectorLCS's grid. Both UniqueIds must be keys in gridsLCS, or the indexer
        /// throws. Passing the same connector twice gives back its own grid coordinates.
        /// </summary>
        public static IPoint3D GetConnectorPointInLCS(IConnector connector, IConnector connectorLCS, IDictionary<int, IMatrix44> gridsLCS)
        {
            IMatrix44 gridLcsOfConnectorLsc = gridsLCS[connectorLCS.UniqueId];
            IMatrix44 gridLcsOfCurrentConnection = gridsLCS[connector.UniqueId];
            IPoint3D connectorOriginPoint = AnalyticGeometryCalculator.ConvertPointToIPoint3D(connector.PositionInGrid);
            IPoint3D gridGcsConnectorPoint = gridLcsOfCurrentConnection.TransformToGCS(connectorOriginPoint);
            return gridLcsOfConnectorLsc.TransformToLCS(gridGcsConnectorPoint);
        }

        public static bool IsCircularPlate(IOpenPlate plate)
        {
            // True when every outline segment is an arc. An outline with no segments also gives
            // true.
            return plate.Geometry.Outline.Segments.All(s => s.SegmentType == SegmentType.Arc);
        }

        public static double CalculateConnectorToEdgeDistanceForCircularPlate(IOpenPlate plate, IConnector currentConnector)
        {
            // Circular plates will always be circles to one arc segment
            var platesCentralPoint = plate.Geometry.Outline.Segments.First();
            // The radius is half the distance between the first segment's start and end points.
            // For example, a start of (0.1, 0) and an end of (-0.1, 0) give 0.1.
            var platesRadius = AnalyticGeometryCalculator.Point2PointDistanceIn3D(platesCentralPoint.StartPoint, platesCentralPoint.EndPoint) / 2;
            var distanceFromOrigin = Math.Sqrt(Math.Pow(currentConnector.PositionInGrid.X, 2) + Math.Pow(currentConnector.PositionInGrid.Y, 2));

            // The distance from the grid origin uses X and Y only. For example, a connector at
            // (0.03, 0.04) gives 0.1 - 0.05 = 0.05, and a connector outside the circle gives a
            // negative value.
            double connector2EdgeDistance = platesRadius - distanceFromOrigin;

            return connector2EdgeDistance;
        }

        public static double CalculateConnectorToEdgeDistanceForGeneralPlate(IOpenPlate plate, IConnector currentConnector, IDictionary<int, IMatrix44> gridsLCS)
        {
            // The connector is converted into its own grid, and every outline point is moved into
            // that same grid below, so all distances are measured in one system.
            IPoint3D currentConnectorPosition = GetConnectorPointInLCS(currentConnector, currentConnector, gridsLCS);
            IMatrix44 gridLcsOfCurrentConnector = gridsLCS[currentConnector.UniqueId];

            // Default value
            double connector2EdgeDistance = Double.MaxValue;
            double projectionDistance = 0;

            foreach (var line in plate.Geometry.Outline.Segments)
            {
                double minDistance = Double.MaxValue;
                switch (line.SegmentType)
                {
                    // Bezier segments keep minDistance at Double.MaxValue, so they never lower the
                    // result.
                    case SegmentType.Bezier:
                        // Do not support
                        break;
                    case SegmentType.Line:
                        // A line counts only when the projection call succeeds. Otherwise its
                        // distance also stays at Double.MaxValue.
                        if (AnalyticGeometryCalculator.Point2LineProjectionDistanceIn3D(currentConnectorPosition, gridLcsOfCurrentConnector.TransformToLCS(line.StartPoint), gridLcsOfCurrentConnector.TransformToLCS(line.EndPoint), out projectionDistance))
                        {
                            minDistance = projectionDistance;
                        }

                        break;
                    case SegmentType.Arc:
                        List<ISegment3D> arcAsIEnumerable = new List<ISegment3D>();
                        arcAsIEnumerable.Add(line);

                        // The arc is split into straight pieces (discretization argument 10), and
                        // the smallest successful projection among them is kept.
                        var discretizedPolyline = GeomOperation.GetDiscretizedPolyline(new PolyLine3D(arcAsIEnumerable), false, 10);

                        foreach (var segment in discretizedPolyline.Segments)
                        {
                            if (AnalyticGeometryCalculator.Point2LineProjectionDistanceIn3D(currentConnectorPosition, gridLcsOfCurrentConnector.TransformToLCS(segment.StartPoint), gridLcsOfCurrentConnector.TransformToLCS(segment.EndPoint), out projectionDistance)
                                && minDistance > projectionDistance)
                            {
                                minDistance = projectionDistance;
                            }
                        }

                        break;
                }

                // With no segments, or with only Bezier segments or failed projections, the method
                // returns Double.MaxValue.
                connector2EdgeDistance = Math.Min(connector2EdgeDistance, minDistance);
            }

            return connector2EdgeDistance;
        }

        #region Bolt detailing check settings (limit distance)
        public static bool IsConnector2ConnectorSpacingTooSmall(double limitDistance, double currentDistance)
        {
            return currentDistance.IsLesser(limitDistance, DetailingTolerance.BoltDistance);
        }
        public static bool IsConnector2EdgeDistanceTooSmall(double minimumConnector2EdgeDistance, double limitConnector2EdgeDistance)
        {
            return minimumConnector2EdgeDistance.IsLesser(limitConnector2EdgeDistance, DetailingTolerance.BoltDistance);
        }

        /// <summary>
        /// Planar distance between the two points, rounded to three decimals; for example,
        /// 0.1234567 becomes 0.123.
        /// </summary>
        public static double GetCurrentDistance(IPoint3D connectorPoint, IPoint3D connector2comparePoint)
        {
            return Math.Round(AnalyticGeometryCalculator.Point2PointDistanceIn2D(connectorPoint, connector2comparePoint), 3);
        }

        /// <summary>
        /// The limit is rounded to four decimals, one more than GetCurrentDistance uses.
        /// </summary>
        public static double GetLimitDistance(double connector2ConnectorMinimumSpacing)
        {
            return Math.Round(connector2ConnectorMinimumSpacing, 4);
        }

        public static bool IsDistanceNegligible(double currentDistance)
        {
            return Math.Abs(currentDistance) < DetailingTolerance.BoltDistance;
        }
        #endregion
    }
}
