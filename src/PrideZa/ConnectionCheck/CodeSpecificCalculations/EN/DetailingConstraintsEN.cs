/*
 * Supplies the EN limit values used by connection detailing checks: bolt and anchor edge distances
 * and spacing factors, plate thickness limits, weld leg and throat sizes, and pin end and edge
 * distances. Each value is either a fixed constant, read from the steel settings given to the
 * constructor, or computed from connector properties, plate material and weld result data. The
 * only state is the read-only settings, so the methods do not depend on one another's call order.
 * The pin end and edge distances share one force-based term, built by a private static helper.
 */
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN;

using System;

using AnalysisModelCreatorConnection;

using CI.Connections.Data.Detailing;
using CI.StructModel.Libraries.Material;

using SyneLin.Connections.Data;
using SyneLin.Connections.Model;

using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;

/// <summary>
/// Class for getting detailing constraints according to EN model code.
/// </summary>
public class DetailingConstraintsEN : IDetailingConstraints
{
    /// <summary>
    /// Store required data for calculation.
    /// </summary>
    private readonly SteelEN steelSettings;

    /// <summary>
    /// Initializes a new instance of the <see cref="DetailingConstraintsEN"/> class.
    /// </summary>
    /// <param name="steelSettings">Settings for Designer.</param>
    public DetailingConstraintsEN(SteelEN steelSettings)
    {
        // Most settings-based methods dereference steelSettings without a check, so a null is
        // rejected here at construction rather than on a later call.
        ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
        this.steelSettings = steelSettings;
    }

    /// <inheritdoc />
    public double GetMinimumBolt2EdgeDistance(IConnector connector)
    {
        // EN EUROCODE 3 - Design of steel structures - Part 1-8: Design of joints -> 3.5 Spacing, end and edge distances (page 36)
        return steelSettings.Calculation.Checks.DistanceBetweenBoltsAndEdge * connector.Properties.BoreHole;
    }

    /// <inheritdoc />
    public double GetMinimumAnchor2EdgeDistance(IConnector connector)
    {
        // Anchors use the bolt rule unchanged: the settings coefficient times the connector's bore
        // hole.
        return GetMinimumBolt2EdgeDistance(connector);
    }

    /// <inheritdoc />
    public double GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType boltShearType, IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
    {
        throw NotImplemented();
    }

    /// <inheritdoc />
    public double GetMinimumAnchor2EdgeDistanceConsideringShearDirection(IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
    {
        throw NotImplemented();
    }

    /// <inheritdoc />
    public double GetMinimumPlateThicknessForBolts()
    {
        return 0.00075;
    }

    /// <inheritdoc />
    public double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector)
    {
        // fy is read at the plate's own thickness; if the plate material is not IMatSteel, fy
        // falls back to 0.
        double fy = (plate.Plate.Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFy(plate.Plate.Thickness) ?? 0;

        return 0.36 * connector.Properties.Diameter * Math.Sqrt(connector.Properties.fu / fy);
    }

    /// <inheritdoc />
    public double GetWeldMinLegSize(IWeldDetailingData weldDetailingData)
    {
        // Gives a fixed minimum leg of 0.003 × √2 ≈ 0.00424, the same for every weld.
        return 0.003 * Math.Sqrt(2);
    }

    /// <inheritdoc />
    public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
    {
        // double.MaxValue means there is no upper leg-size limit from this rule.
        return double.MaxValue;
    }

    /// <inheritdoc />
    public double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData)
    {
        // For a lap joint, the fillet leg is capped at the thickness of the plate connected by its
        // edge.
        return weldDetailingData.ThicknessOfPlateConnectedByEdge;
    }

    /// <inheritdoc />
    public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
    {
        // Zero means this code imposes no minimum weld length.
        return 0;
    }

    /// <inheritdoc />
    public double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData)
    {
        // The square root is taken of the thickness scaled by 1000, and the result is scaled back.
        // For example, a maximum connected thickness of 0.016 gives √16 = 4, then 4 − 0.5 = 3.5,
        // and 3.5 / 1000 = 0.0035.
        return (Math.Sqrt(weldDetailingData.ConnPartsMaxThickness * 1000) - 0.5) / 1000;
    }

    /// <inheritdoc />
    public double GetFilletWeldMinThroatSizeConsideringDuctility(IOpenWeld weld, IWeldable connectedPart, IWeldFormulasContext weldCheckResData)
    {
        double betaW = weldCheckResData.BetaW;
        double gammaM2 = weldCheckResData.GammaM2;
        double gammaM0 = weldCheckResData.GammaM0;

        IMatSteel? steelConnectedPart = connectedPart.Material as IMatSteel;

        double thickness = connectedPart.Thickness;
        // When the part is not IMatSteel, fy and fu both fall back to 0.
        double fy = steelConnectedPart?.GetFy(thickness) ?? 0;
        double fu = steelConnectedPart?.GetFu(thickness) ?? 0;

        double materialFu = AnalysisModelCreatorOperations.GetWeldMaterialFu(weld);

        // One-sided fillets need twice the throat of other fillet types.
        double mult = weld.WeldType.IsOneSideFillet() ? 2 : 1;

        // Worked example: with t = 0.01, βw = 0.9, γM2 = 1.25, γM0 = 1.0, fy = 355, fu = 490 and
        // weld fu = 510, the ratio term is 399.4 / 721.2 ≈ 0.554. The cap is min(1, 1.1·355/490 ≈
        // 0.797) = 0.797. The result is 0.01 × 0.554 × 0.797 ≈ 0.0044, doubled for a one-sided
        // fillet.
        return mult * thickness * (betaW * gammaM2 * fy) / (Math.Sqrt(2) * materialFu * gammaM0) * Math.Min(1, 1.1 * fy / fu);
    }

    /// <inheritdoc />
    public double GetMinimumPlateThicknessForWelds(IWeldable connectedPart)
    {
        // The lower limit applies only when the part is a plate whose assembly is a connected beam
        // with a hollow section; every other weldable gets the higher value.
        if (connectedPart is IPlate plate && plate.Assembly is IConnectedBeam connectedBeam && connectedBeam.IsHollowSection())
        {
            return 0.0025;
        }
        else
        {
            return 0.0040;
        }
    }

    /// <inheritdoc />
    public double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData)
    {
        // Bolt spacing uses a coefficient from the settings, and the matching length comes from
        // GetBolt2BoltSpacingDiameter (bore hole).
        return this.steelSettings.Calculation.Checks.DistanceBetweenBolts;
    }

    /// <inheritdoc />
    public double GetAnchor2AnchorSpacingCoefficient()
    {
        return this.steelSettings.Calculation.Checks.AnchorDetailingMinimumPitch;
    }

    /// <inheritdoc />
    public double GetBolt2BoltSpacingDiameter(IConnector connector)
    {
        return connector.Properties.BoreHole;
    }

    /// <inheritdoc />
    public double GetAnchor2AnchorSpacingDiameter(IConnector connector)
    {
        // Anchors measure spacing by nominal diameter, whereas bolts use the bore hole.
        return connector.Properties.Diameter;
    }

    /// <inheritdoc />
    public double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
    {
        double commonEquationPart = GetCommonEquationPartForMinimumEndEdgeDistance(pinDetailingData, plate, this.steelSettings);

        double d0 = pinDetailingData.Connector.Properties.BoreHole;

        // The edge distance adds one third of the bore hole to the force term. For example, a term
        // of 0.0141 with d0 = 0.022 gives 0.0141 + 0.0073 ≈ 0.0214.
        return commonEquationPart + d0 / 3.0;
    }

    /// <inheritdoc />
    public double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
    {
        double commonEquationPart = GetCommonEquationPartForMinimumEndEdgeDistance(pinDetailingData, plate, this.steelSettings);

        double d0 = pinDetailingData.Connector.Properties.BoreHole;

        // The end distance adds two thirds of the bore hole instead. With the same numbers, 0.0141
        // + 0.0147 ≈ 0.0288.
        return commonEquationPart + (2.0 * d0) / 3.0;
    }

    /// <summary>
    /// This is static and takes the settings as a parameter, so it reads only its arguments.
    /// </summary>
    private static double GetCommonEquationPartForMinimumEndEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate, SteelEN steelSettings)
    {
        double gammaM0 = steelSettings.Calculation.Analysis.CodeFactors.GammaM0;

        double thickness = plate.Thickness;
        double fy = (plate.Plate.Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFy(thickness) ?? 0;

        // A plate with no entry in the pin bearing force map is treated as unloaded, so the
        // minimum reduces to the bore-hole fraction alone.
        if (!pinDetailingData.PinCheckResData.PinBearingForcesByPlateID.TryGetValue(plate.UniqueId, out double pinBearingForce))
        {
            pinBearingForce = 0;
        }

        // Force term: F·γM0 / (2·t·fy). For example, F = 100000, γM0 = 1.0, t = 0.01 and fy =
        // 355e6 give 100000 / 7.1e6 ≈ 0.0141.
        return (pinBearingForce * gammaM0) / (2.0 * thickness * fy);
    }

    /// <inheritdoc />
    public double GetMaximumBoltGripLengthCoefficient()
    {
        throw NotImplemented();
    }

    private static Exception NotImplemented()
    {
        return new NotImplementedException("DetailingConstraintsEN - not implemented constraint");
    }
}
