/*
 * Supplies detailing limits for bolts and welds through IDetailingConstraints. It uses a table of
 * minimum bolt-to-edge distances by rounded bolt diameter and a table of minimum fillet weld leg
 * sizes by the thickest connected part. The bolt spacing coefficient is read from the SteelHKG
 * settings given to the constructor. Members returning 0 or double.MaxValue impose no limit, and
 * the others throw NotImplementedException, so callers can rely only on the implemented members.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Constraints;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.HK;

public class DetailingConstraintsHK : IDetailingConstraints
{
	/// <summary>
	/// 	KEY = bolt diameter, VALUE = minimal Bolt2Plate edge distance 
	/// </summary>
	private readonly Dictionary<double, double> MinBolt2PlateEdgeDistances = new Dictionary<double, double>() {
			{ 0.012, 0.018 },
			{ 0.016, 0.022 },
			{ 0.018, 0.024 },
			{ 0.020, 0.026 },
			{ 0.022, 0.028 },
			{ 0.024, 0.030 }
		};

	/// <summary>
	/// Each key is an upper bound on the thickest connected part and each value the minimum leg
	/// size; the double.MaxValue key catches every larger thickness.
	/// </summary>
	private readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>
		{
		{0.006, 0.003 },
		{0.013, 0.005 },
		{0.019, 0.006 },
		{double.MaxValue, 0.008 }

		};

	private readonly SteelHKG steelSettings;

	public DetailingConstraintsHK(SteelHKG steelSettings)
	{
		ArgumentNullException.ThrowIfNull(steelSettings);

		this.steelSettings = steelSettings;
	}

	public double GetMinimumBolt2EdgeDistance(IConnector connector)
	{
		double boltDiameter = connector.Properties.Diameter;

		// The lookup uses the rounded diameter, but the fallback multiplies the unrounded one. If
		// the rounded value is 0.020 the result is 0.026, while a 0.030 diameter, absent from the
		// table, gives 1.25 × 0.030 = 0.0375.
		return MinBolt2PlateEdgeDistances.TryGetValue(ConstraintsHelper.GetBoltDiameterRounded(boltDiameter), out var registeredValue) ?
			registeredValue : 1.25 * boltDiameter;
	}

	public double GetMinimumAnchor2EdgeDistance(IConnector connector)
		=> throw NotImplemented();

	public double GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType boltShearType, IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
	{
		throw NotImplemented();
	}

	public double GetMinimumAnchor2EdgeDistanceConsideringShearDirection(IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		=> throw NotImplemented();

	public double GetMinimumPlateThicknessForBolts()
		=> 0;

	public double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector)
		=> throw NotImplemented();

	public double GetWeldMinLegSize(IWeldDetailingData weldDetailingData)
	{
		// Returns the value of the first enumerated key not below the thickest part. For example,
		// 0.015 passes 0.006 and 0.013 and stops at 0.019, giving 0.006, while a thickness of
		// exactly 0.013 gives 0.005.
		foreach (var tablePair in FilletWeldMinLegSizeAllowed)
		{
			if (weldDetailingData.ConnPartsMaxThickness <= tablePair.Key)
			{
				return tablePair.Value;
			}
		}

		// Reached only when no key matches, such as for a NaN thickness, since the double.MaxValue
		// key covers every finite value.
		return 0;
	}

	public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
		=> double.MaxValue;

	public double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData)
		=> weldDetailingData.ThicknessOfPlateConnectedByEdge;

	public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
		=> 0;

	public double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData)
		=> throw NotImplemented();

	public double GetFilletWeldMinThroatSizeConsideringDuctility(IOpenWeld weld, IWeldable connectedPart, IWeldFormulasContext weldCheckResData)
		=> throw NotImplemented();

	public double GetMinimumPlateThicknessForWelds(IWeldable connectedPart)
		=> 0;

	public double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData)
	{
		// Only the coefficient comes from the settings; the spacing diameter it scales is the
		// nominal bolt diameter from GetBolt2BoltSpacingDiameter.
		return this.steelSettings.Calculation.Checks.DistanceBetweenBolts;
	}

	public double GetAnchor2AnchorSpacingCoefficient()
		=> throw NotImplemented();

	public double GetBolt2BoltSpacingDiameter(IConnector connector)
		=> connector.Properties.Diameter;

	public double GetAnchor2AnchorSpacingDiameter(IConnector connector)
		=> throw NotImplemented();

	public double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		=> throw NotImplemented();

	public double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		=> throw NotImplemented();

	public double GetMaximumBoltGripLengthCoefficient()
		=> throw NotImplemented();

	/// <summary>
	/// Creates the exception rather than throwing it, so each unimplemented member throws one
	/// carrying the class name in its message.
	/// </summary>
	private static NotImplementedException NotImplemented()
		=> new NotImplementedException($"{nameof(DetailingConstraintsHK)} - not implemented constraint");
}
