namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;

using System.Collections.Generic;
using System.Linq;

using CI;
using CI.Connections.Data.Detailing;
using CI.Geometry3D;

using SyneLin.Connections.Model;

using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionBasicTypes;

/// <summary>
/// Calculates pin detailing data for EN model code.
/// </summary>
public class PinDetailingCalculatorEN : PinDetailingCalculator
{
    /// <summary>
    /// Geometry data.
    /// </summary>
    private readonly IList<BearingGeometryDataEN> bearingGeometryData;

    /// <summary>
    /// Initializes a new instance of the <see cref="PinDetailingCalculatorEN"/> class.
    /// </summary>
    /// <param name="detailingData">Data for detailing calculation.</param>
    /// <param name="detailingConstraints">Constraints calculator instance.</param>
    /// <param name="detailingChecks">Results collector object.</param>
    /// <param name="bearingGeometryData">Geometry data of the cross section.</param>
    public PinDetailingCalculatorEN(
        IPinDetailingData detailingData,
        IPinDetailingConstraints detailingConstraints,
        IDetailingChecks detailingChecks,
        IList<BearingGeometryDataEN> bearingGeometryData)
        : base(detailingData, detailingConstraints, detailingChecks)
    {
        this.bearingGeometryData = bearingGeometryData;
    }

    /// <inheritdoc />
    public override void ExecuteChecks()
    {
        foreach (IOpenConnectorGridPart gridPart in PinDetailingData.ConnectorGridParts)
        {
            // Geometry is matched by plate id; a plate without matching data is skipped by the
            // checks below.
            BearingGeometryDataEN plateBearingData = bearingGeometryData.FirstOrDefault(x => x.RelatedPlate.UniqueId == gridPart.Plate.UniqueId);
            if (plateBearingData == null)
            {
                continue;
            }

            CheckMinimumEdgeDistance(gridPart.Plate, plateBearingData);
            CheckMinimumEndDistance(gridPart.Plate, plateBearingData);
        }
    }

    private void CheckMinimumEdgeDistance(IOpenPlate plate, BearingGeometryDataEN plateBearingData)
    {
        // The bearing data measures e2 to the hole centre, so half the bore hole is removed to get
        // the clear distance.
        double plateEdgeDistance = plateBearingData.BoltEdgeDist_e2 - PinDetailingData.Connector.Properties.BoreHole / 2.0;
        double minEdgeDistance = PinDetailingConstraints.GetMinimumEdgeDistance(PinDetailingData, plate);

        if (plateEdgeDistance.IsLesser(minEdgeDistance))
        {
            PinDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckPinMinimumClearEdgeDistance(plate, minEdgeDistance));
        }
    }

    private void CheckMinimumEndDistance(IOpenPlate plate, BearingGeometryDataEN plateBearingData)
    {
        // Same as the edge check but along the load direction, using e1.
        double plateEdgeDistance = plateBearingData.BoltEdgeDist_e1 - PinDetailingData.Connector.Properties.BoreHole / 2.0;
        double minEdgeDistance = PinDetailingConstraints.GetMinimumEndDistance(PinDetailingData, plate);

        if (plateEdgeDistance.IsLesser(minEdgeDistance))
        {
            PinDetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckPinMinimumClearEndDistance(plate, minEdgeDistance));
        }
    }
}
