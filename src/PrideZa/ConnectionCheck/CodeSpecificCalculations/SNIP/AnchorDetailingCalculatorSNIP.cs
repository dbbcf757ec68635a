/*
 * Replaces the base anchor-to-edge detailing check with one that tests each plate twice, first for
 * shear parallel to the edge and then for shear perpendicular to it. Each pass looks up the
 * connector's distance list by UniqueId. It takes the entry at the plate's position among the
 * grid-part plates and compares it with the minimum that the detailing constraints give for that
 * shear direction. When the distance is too small, it appends a check. The two distance maps are
 * supplied at construction.
 */
using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using static PrideZa.ConnectionCheck.Detailing.ConnectorDetailingHelper;
using static CI.Connections.Data.Detailing.DetailingCheckHelper;
using CI.Connections.Data.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP;

public class AnchorDetailingCalculatorSNIP: AnchorDetailingCalculator
{
    /// <summary>
    /// Each map is keyed by connector UniqueId, and each list is ordered like the plates of
    /// AnchorDetailingData.ConnectorGridParts.
    /// </summary>
    private readonly IDictionary<int, IList<double>> boltEdgeParallelDistances;
    private readonly IDictionary<int, IList<double>> boltEdgePerpendicularDistances;
        
    public AnchorDetailingCalculatorSNIP(IConnector currentConnector,
        IAnchorDetailingData anchorDetailingData,
        IAnchorDetailingConstraints anchorDetailingConstraints,
        IDetailingChecks detailingChecks,
        IDictionary<int, IList<double>> boltEdgeParallelDistances,
        IDictionary<int, IList<double>> boltEdgePerpendicularDistances) 
        : base(currentConnector, anchorDetailingData, anchorDetailingConstraints, detailingChecks)
    {
        this.boltEdgeParallelDistances = boltEdgeParallelDistances;
        this.boltEdgePerpendicularDistances = boltEdgePerpendicularDistances;
    }

    protected override void CheckAnchor2EdgeMinimumDistance(IOpenPlate plate)
    {
        CheckBolt2EdgeMinimumDistance(plate, false);
        // The two passes are independent, so one plate can receive two too-small entries, one per
        // direction.
        CheckBolt2EdgeMinimumDistance(plate, true);
    }

    private void CheckBolt2EdgeMinimumDistance(IOpenPlate plate, bool usePerpendicularShearForceDirection)
    {
        // Stays 0 and is still compared when the connector has no entry or the plate's index is
        // not below the list length.
        double actualEdgeDistance = 0;
        var distancesByEdge = usePerpendicularShearForceDirection
            ? boltEdgePerpendicularDistances
            : boltEdgeParallelDistances;
        if (distancesByEdge.TryGetValue(
                this.CurrentConnector.UniqueId, out var edgesDistances))
        {
            // The plate's position selects its distance; for example, the second grid-part plate
            // reads edgesDistances[1].
            int index = this.AnchorDetailingData.ConnectorGridParts.Select(p => p.Plate).ToList().IndexOf(plate);
            if (index < edgesDistances.Count)
            {
                actualEdgeDistance = edgesDistances[index];
            }
        }

        // The flag passed here makes the required minimum depend on the shear direction being
        // tested.
        double theoreticalEdgeDistance =
            this.AnchorDetailingConstraints.GetMinimumAnchor2EdgeDistanceConsideringShearDirection(
                CurrentConnector, plate, usePerpendicularShearForceDirection);

        if (IsConnector2EdgeDistanceTooSmall(actualEdgeDistance, theoreticalEdgeDistance))
        {
            this.DetailingChecks.AppendDetailingCheck(CreateCheckConnector2EdgeTooSmall(
                plate, theoreticalEdgeDistance));
        }
    }
}
