/*
 * Runs the detailing checks for one bolt, CurrentConnector, and appends a record to
 * DetailingChecks for each rule it breaks. ExecuteChecks runs in a fixed order: bolt-to-bolt
 * spacing, then minimum plate thickness for each grid part, then a check that a TypeB grid does
 * not share its exact set of plates with a grid of another shear type. Next comes a check that a
 * non-TypeB grid is not combined with a weld joining only its own plates, and last one
 * edge-distance check per plate. The spacing and edge checks follow the same steps as the anchor
 * calculator but take their limits from IBoltDetailingConstraints.
 */
using System.Linq;
using CI;
using CI.Geometry3D;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.Detailing
{
    public class BoltDetailingCalculator : IDetailingCalculator
    {
        protected IConnector CurrentConnector { get; }

        protected IBoltDetailingData BoltDetailingData { get; }

        protected IBoltDetailingConstraints BoltDetailingConstraints { get; }

        protected IBaseCheckResData BaseCheckResData { get; }

        protected IDetailingChecks DetailingChecks { get; }

        public BoltDetailingCalculator(IConnector currentConnector, IBoltDetailingData boltDetailingData, IBoltDetailingConstraints boltDetailingConstraints, IBaseCheckResData baseCheckResData, IDetailingChecks boltDetailingChecks)
        {
            this.CurrentConnector = currentConnector;
            this.BoltDetailingData = boltDetailingData;
            this.BoltDetailingConstraints = boltDetailingConstraints;
            this.BaseCheckResData = baseCheckResData;
            this.DetailingChecks = boltDetailingChecks;
        }

        public virtual void ExecuteChecks()
        {
            CheckBolt2BoltsMinimumSpacing();
            CheckMinimumPlateThickness();
            CheckPreloadedBoltsAndBearingBoltsUsedTogether();
            CheckBearingBoltsAndWeldsUsedTogether();

            foreach (var gridPart in BoltDetailingData.ConnectorGridParts)
            {
                CheckBolt2EdgeMinimumDistance(gridPart.Plate);
            }
        }

        private void CheckBearingBoltsAndWeldsUsedTogether()
        {
            // Only a grid whose shear type is not TypeB is examined here; a null grid or a TypeB
            // grid ends the check with no record.
            var currentBoltsConnection = BoltDetailingData.CurrentBoltGrid;
            if (currentBoltsConnection is null)
            {
                return;
            }

            if (currentBoltsConnection.ApplyInteractionBolt == BoltShearType.TypeB)
            {
                return;
            }

            // These are deferred LINQ queries, so they are evaluated again each time they are
            // enumerated. A weld triggers the record only when every part it connects is one of
            // this grid's plates: a weld between two plates both bolted by this grid qualifies,
            // but a weld to a part outside the grid does not.
            var connectedPlates = BoltDetailingData.ConnectorGridParts.Select(x => x.Plate);
            var connectedPlatesIDs = connectedPlates.Select(x => x.UniqueId);
            foreach (var currentPlate in connectedPlates)
            {
                foreach (var currentWeld in currentPlate.MyWelds)
                {
                    if (currentWeld.ConnectedParts.Any(cp => cp is ConnectedBeam beam && beam.IsRod()))
                    {
                        // A weld touching a rod beam ends the whole check at once, skipping the
                        // remaining welds and plates, so no record is added in that case.
                        return;
                    }
                    if (currentWeld.ConnectedParts.Select(x => x.UniqueId).All(x => connectedPlatesIDs.Contains(x)))
                    {
                        DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckBearingBoltsAndWeldsUsedTogether());
                        // Returning after the first match means at most one record per bolt,
                        // however many welds qualify.
                        return;
                    }
                }
            }
        }

        private void CheckPreloadedBoltsAndBearingBoltsUsedTogether()
        {
            var currentBoltsConnection = BoltDetailingData.CurrentBoltGrid;
            if (currentBoltsConnection is null)
            {
                return;
            }

            // This check needs a TypeB grid, the opposite condition of the weld check above, so
            // for a given grid at most one of the two can add a record.
            if (currentBoltsConnection.ApplyInteractionBolt != BoltShearType.TypeB)
            {
                return;
            }

            // Plate IDs are sorted so that SequenceEqual ignores the order in which the parts were
            // listed. Grids on plates {7,3} and {3,7} match; {3,7} and {3,7,9} do not.
            var currentBoltConnectorGridParts = currentBoltsConnection.ConnectedParts.Select(gp => gp.Plate.UniqueId).OrderBy(i => i).ToArray();
            foreach (var boltGrid in BoltDetailingData.BoltsAndPreloadedBoltsGrids)
            {
                // The current grid can appear in this list too; matching by Id skips it so it is
                // not compared with itself.
                if (currentBoltsConnection.Id == boltGrid.Id)
                {
                    continue;
                }

                var bearingBoltParts = boltGrid.ConnectedParts.Select(gp => gp.Plate.UniqueId).OrderBy(i => i);
                // A record is added for the first other grid that joins exactly the same plates
                // with a different shear type, and the check then stops.
                if (bearingBoltParts.SequenceEqual(currentBoltConnectorGridParts) && boltGrid.ApplyInteractionBolt != currentBoltsConnection.ApplyInteractionBolt)
                {
                    DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckPreloadedBoltsAndBearingBoltsUsedTogether());
                    return;
                }
            }
        }

        private double GetBolt2BoltMinimumSpacing()
        {
            // Unlike the anchor version, the coefficient is chosen from the bolt data, so the
            // limit can differ between grids. For example, a coefficient of 2.2 and a diameter of
            // 20 give 44 before GetLimitDistance is applied.
            var coefficient = BoltDetailingConstraints.GetBolt2BoltSpacingCoefficient(BoltDetailingData);
            var diameter = BoltDetailingConstraints.GetBolt2BoltSpacingDiameter(CurrentConnector);
            return coefficient * diameter;
        }

        private void CheckBolt2BoltsMinimumSpacing()
        {
            // get connector spacing as the limit value
            double limitDistance = ConnectorDetailingHelper.GetLimitDistance(GetBolt2BoltMinimumSpacing());

            // Positions are taken in the grid LCS relative to CurrentConnector, so the current
            // bolt and each compared connector share one frame.
            IPoint3D currPoint = ConnectorDetailingHelper.GetConnectorPointInLCS(CurrentConnector, CurrentConnector, BoltDetailingData.GridsLCS);
            foreach (var connector in BoltDetailingData.ConnectorsToCompare)
            {
                IPoint3D point = ConnectorDetailingHelper.GetConnectorPointInLCS(connector, CurrentConnector, BoltDetailingData.GridsLCS);
                double distance = ConnectorDetailingHelper.GetCurrentDistance(currPoint, point);

                // if connectors are the same or spacing is zero
                if (ConnectorDetailingHelper.IsDistanceNegligible(distance))
                {
                    continue;
                }

                // if spacing is smaller than the min spacing limit then add a detailing check
                if (ConnectorDetailingHelper.IsConnector2ConnectorSpacingTooSmall(limitDistance, distance))
                {
                    DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckConnector2ConnectorTooSmall(connector, limitDistance));
                }
            }
        }

        /// <summary>
        /// Checks if the min distance between bolt and plate edge is respected.
        /// </summary>
        /// <param name="plate"></param>
        protected virtual void CheckBolt2EdgeMinimumDistance(IOpenPlate plate)
        {
            double distance;
            // Circular plates use a dedicated routine; all other plate shapes go through the
            // general routine in the grid LCS.
            if (ConnectorDetailingHelper.IsCircularPlate(plate))
            {
                distance = ConnectorDetailingHelper.CalculateConnectorToEdgeDistanceForCircularPlate(plate, CurrentConnector);
            }
            else
            {
                distance = ConnectorDetailingHelper.CalculateConnectorToEdgeDistanceForGeneralPlate(plate, CurrentConnector, BoltDetailingData.GridsLCS);
            }

            double limit = BoltDetailingConstraints.GetMinimumBolt2EdgeDistance(CurrentConnector);

            if (ConnectorDetailingHelper.IsConnector2EdgeDistanceTooSmall(distance, limit))
            {
                DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckConnector2EdgeTooSmall(plate, limit));
            }
        }

        private void CheckMinimumPlateThickness()
        {
            // The thickness limit is the same for every plate, because it takes no connector or
            // plate argument.
            var limit = BoltDetailingConstraints.GetMinimumPlateThicknessForBolts();

            foreach (var gridPart in BoltDetailingData.ConnectorGridParts)
            {
                // Each grid part is checked on its own and gets its own record. The comparison
                // passes a 1e-06 tolerance to IsLesser.
                if (gridPart.Plate.Thickness.IsLesser(limit, 1e-06))
                {
                    DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckMinimumPlateThicknessForBolts(gridPart.Plate, limit));
                }
            }
        }
    }
}
