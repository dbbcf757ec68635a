/*
 * Runs the detailing checks for one anchor, held in CurrentConnector, using the data and
 * constraint objects passed to the constructor. ExecuteChecks first compares the anchor's position
 * with each connector in ConnectorsToCompare. It then measures the anchor's distance to the edge
 * of each plate in ConnectorGridParts. Each violation is appended to the shared DetailingChecks
 * collection rather than returned, so records build up across both checks.
 */
using CI.Geometry3D;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class AnchorDetailingCalculator : IDetailingCalculator
    {
        protected IConnector CurrentConnector { get; }

        protected IAnchorDetailingData AnchorDetailingData { get; }

        protected IAnchorDetailingConstraints AnchorDetailingConstraints { get; }

        protected IDetailingChecks DetailingChecks { get; }

        public AnchorDetailingCalculator(IConnector currentConnector, IAnchorDetailingData anchorDetailingData, IAnchorDetailingConstraints anchorDetailingConstraints, IDetailingChecks detailingChecks)
        {
            this.CurrentConnector = currentConnector;
            this.AnchorDetailingData = anchorDetailingData;
            this.AnchorDetailingConstraints = anchorDetailingConstraints;
            this.DetailingChecks = detailingChecks;
        }

        public virtual void ExecuteChecks()
        {
            // Spacing is checked once per anchor, but the edge check below runs once per grid
            // part, so an anchor on two plates can produce two edge records.
            CheckAnchor2AnchorsMinimumSpacing();

            foreach (var gridPart in AnchorDetailingData.ConnectorGridParts)
            {
                CheckAnchor2EdgeMinimumDistance(gridPart.Plate);
            }
        }

        /// <summary>
        /// The minimum spacing is a coefficient from the constraints times a diameter taken from
        /// the current connector. For example, a coefficient of 3 and a diameter of 16 give 48,
        /// which is then passed to GetLimitDistance.
        /// </summary>
        private double GetAnchor2AnchorMinimumSpacing()
        {
            var coefficient = AnchorDetailingConstraints.GetAnchor2AnchorSpacingCoefficient();
            var diameter = AnchorDetailingConstraints.GetAnchor2AnchorSpacingDiameter(CurrentConnector);
            return coefficient * diameter;
        }

        private void CheckAnchor2AnchorsMinimumSpacing()
        {
            // get connector spacing as the limit value
            double limitDistance = ConnectorDetailingHelper.GetLimitDistance(GetAnchor2AnchorMinimumSpacing());

            // Both points are expressed in the same grid LCS, built relative to CurrentConnector,
            // so the distance below compares positions in one frame.
            IPoint3D currPoint = ConnectorDetailingHelper.GetConnectorPointInLCS(CurrentConnector, CurrentConnector, AnchorDetailingData.GridsLCS);
            foreach (var connector in AnchorDetailingData.ConnectorsToCompare)
            {
                IPoint3D point = ConnectorDetailingHelper.GetConnectorPointInLCS(connector, CurrentConnector, AnchorDetailingData.GridsLCS);
                double distance = ConnectorDetailingHelper.GetCurrentDistance(currPoint, point);

                // if connectors are the same or spacing is zero
                if (ConnectorDetailingHelper.IsDistanceNegligible(distance))
                {
                    // Skipping negligible distances keeps the anchor from being reported against
                    // itself; it also ignores any other connector at the same point.
                    continue;
                }

                // if spacing is smaller than the min spacing limit then add a detailing check
                if (ConnectorDetailingHelper.IsConnector2ConnectorSpacingTooSmall(limitDistance, distance))
                {
                    // One record is appended for each neighbour that is too close, so three close
                    // neighbours give three records.
                    DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckConnector2ConnectorTooSmall(connector, limitDistance));
                }
            }
        }

        /// <summary>
        /// Checks if the min distance between anchor and plate edge is respected.
        /// </summary>
        /// <param name="plate"></param>
        protected virtual void CheckAnchor2EdgeMinimumDistance(IOpenPlate plate)
        {
            double distance;
            // Circular plates use their own distance routine, which takes no LCS; every other
            // plate shape uses the general routine in the grid LCS.
            if (ConnectorDetailingHelper.IsCircularPlate(plate))
            {
                distance = ConnectorDetailingHelper.CalculateConnectorToEdgeDistanceForCircularPlate(plate, CurrentConnector);
            }
            else
            {
                distance = ConnectorDetailingHelper.CalculateConnectorToEdgeDistanceForGeneralPlate(plate, CurrentConnector, AnchorDetailingData.GridsLCS);
            }

            // The edge limit is looked up for this connector. A record naming the plate and the
            // limit is appended when the measured distance falls below it.
            double limit = AnchorDetailingConstraints.GetMinimumAnchor2EdgeDistance(CurrentConnector);

            if (ConnectorDetailingHelper.IsConnector2EdgeDistanceTooSmall(distance, limit))
            {
                DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckConnector2EdgeTooSmall(plate, limit));
            }
        }
    }
}
