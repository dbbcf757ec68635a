/*
 * Replaces the base bolt-to-edge detailing check with two passes per plate, one for shear parallel
 * to the edge and one for shear perpendicular to it. The distance maps and the bolt shear type
 * come from the SNIP detailing data. Each pass looks up the connector's list by UniqueId and takes
 * the entry at the plate's grid-part index. It compares that entry with the direction-specific
 * minimum and appends a too-small check on failure.
 */
using System.Linq;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using static PrideZa.ConnectionCheck.Detailing.ConnectorDetailingHelper;
using static CI.Connections.Data.Detailing.DetailingCheckHelper;
using CI.Connections.Data.Detailing;
using System;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP;

public class BoltDetailingCalculatorSNIP: BoltDetailingCalculator
{
    private readonly IBoltDetailingDataSNIP boltDetailingDataSNIP;
        
    public BoltDetailingCalculatorSNIP(IConnector currentConnector,
        IBoltDetailingData boltDetailingData,
        IBoltDetailingConstraints boltDetailingConstraints,
        IBaseCheckResData baseCheckResData,
        IDetailingChecks boltDetailingChecks)
        : base(currentConnector, boltDetailingData, boltDetailingConstraints, baseCheckResData, boltDetailingChecks)
    {
        // Construction fails with InvalidCastException unless the detailing data also implements
        // IBoltDetailingDataSNIP.
        boltDetailingDataSNIP = boltDetailingData as IBoltDetailingDataSNIP ?? throw new InvalidCastException();
    }

    protected override void CheckBolt2EdgeMinimumDistance(IOpenPlate plate)
    {
        CheckBolt2EdgeMinimumDistance(plate, false);
        // Each pass appends its own check, so a plate can be reported once per direction.
        CheckBolt2EdgeMinimumDistance(plate, true);
    }

    private void CheckBolt2EdgeMinimumDistance(IOpenPlate plate, bool usePerpendicularShearForceDirection)
    {
        // Remains 0 and is still compared if the connector has no entry or the plate index is not
        // below the list length.
        double actualEdgeDistance = 0;
        var distancesByPart = usePerpendicularShearForceDirection
            ? boltDetailingDataSNIP.BoltEdgePerpendicularDistances
            : boltDetailingDataSNIP.BoltEdgeParallelDistances;
        if (distancesByPart.TryGetValue(
                this.CurrentConnector.UniqueId, out var edgesDistances))
        {
            // Lists are ordered like the grid-part plates; for example, the first plate reads
            // edgesDistances[0].
            int index = this.BoltDetailingData.ConnectorGridParts.Select(p => p.Plate).ToList().IndexOf(plate);
            if (index < edgesDistances.Count)
            {
                actualEdgeDistance = edgesDistances[index];
            }
        }

        double theoreticalEdgeDistance =
            this.BoltDetailingConstraints.GetMinimumBolt2EdgeDistanceConsideringShearDirection(
                boltDetailingDataSNIP.BoltShearType, CurrentConnector, plate, usePerpendicularShearForceDirection);

        if (IsConnector2EdgeDistanceTooSmall(actualEdgeDistance, theoreticalEdgeDistance))
        {
            this.DetailingChecks.AppendDetailingCheck(CreateCheckConnector2EdgeTooSmall(
                plate, theoreticalEdgeDistance));
        }
    }
}
