/*
 * Supplies IS detailing limits for bolts and welds. Bolt edge distance, bolt spacing and maximum
 * grip length all come from coefficients in the SteelIND settings given to the constructor. The
 * minimum fillet weld leg size comes from a fixed table keyed by the thickest connected part.
 * Members returning 0 or double.MaxValue impose no limit, and the others throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Constraints;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.IS
{
	/// <summary>
	/// 	Detailing constraints for IS
	/// </summary>
	/// <seealso cref="PrideZa.ConnectionCheck.Detailing.IDetailingConstraints" />
	public class DetailingConstraintsIS : IDetailingConstraints
	{
		/// <summary>
		/// Each key is an upper bound on the thickest connected part and each value the minimum leg
		/// size; the double.MaxValue row covers every larger part.
		/// </summary>
		private readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new Dictionary<double, double>
		{
		{0.010, 0.003 },
		{0.020, 0.005 },
		{0.032, 0.006 },
		{double.MaxValue, 0.010 }

		};

		private readonly SteelIND steelSettings;

		public DetailingConstraintsIS(SteelIND steelSettings)
		{
			ArgumentNullException.ThrowIfNull(steelSettings);

			this.steelSettings = steelSettings;
		}

		public double GetMinimumBolt2EdgeDistance(IConnector connector)
		{
			// Scales the bore hole rather than the nominal diameter; for example, a coefficient of
			// 1.5 with a 0.022 bore gives 0.033.
			return this.steelSettings.Calculation.Checks.DistanceBetweenBoltsAndEdge * connector.Properties.BoreHole;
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
			// The first enumerated key not below the thickness wins. For example, 0.025 skips
			// 0.010 and 0.020 and gives 0.006, while exactly 0.020 gives 0.005.
			foreach (var tablePair in FilletWeldMinLegSizeAllowed)
			{
				if (weldDetailingData.ConnPartsMaxThickness <= tablePair.Key)
				{
					return tablePair.Value;
				}
			}

			// Reached only when no key matches, such as for a NaN thickness.
			return 0;
		}

		public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
			=> double.MaxValue;

		/// <summary>
		/// In a lap joint, the leg may not exceed the thickness of the plate whose edge is welded.
		/// </summary>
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
			// This coefficient scales the nominal diameter from GetBolt2BoltSpacingDiameter,
			// whereas the edge distance scales the bore hole.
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

		/// <summary>
		/// BoltDetailingCalculatorIS multiplies this by the nominal bolt diameter to get the
		/// maximum grip length.
		/// </summary>
		public double GetMaximumBoltGripLengthCoefficient()
			=> this.steelSettings.Calculation.Checks.BoltMaximumGripLength;

		private static NotImplementedException NotImplemented()
			=> new NotImplementedException($"{nameof(DetailingConstraintsIS)} - not implemented constraint");
	}
}
