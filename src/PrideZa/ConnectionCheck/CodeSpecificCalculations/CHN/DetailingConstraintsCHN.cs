/*
 * Provides the Chinese-code detailing limits that the shared detailing checks use. Bolt edge
 * distances are multiples of the bore hole, with the multiplier read from the SteelCHN settings.
 * The multiplier depends on the shear direction and, for the perpendicular direction, on whether
 * the bolt works in bearing or is preloaded. Minimum fillet weld legs follow a table keyed by the
 * thickest connected part, and the minimum weld length is eight legs but not less than 0.04.
 * Anchor rules and other unsupported limits throw NotImplementedException.
 */
using System.Linq;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using System;
using System.Collections.Generic;
using PrideZa.ConnectionCheck.Detailing.Constraints;

using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN
{
	public class DetailingConstraintsCHN : IDetailingConstraints
	{
		/// <summary>
		/// Source of the edge-distance and bolt-spacing multipliers.
		/// </summary>
		private readonly SteelCHN steelSettings;

		public DetailingConstraintsCHN(SteelCHN steelSettings)
		{
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
			this.steelSettings = steelSettings;

		}

		/// <summary>
		/// Maps upper bounds on the thickest connected part's thickness to a minimum leg size; the
		/// double.MaxValue entry catches every finite thickness above 0.02.
		/// </summary>
		readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new
			Dictionary<double, double>
		{
			{ 0.006, 0.003 },
			{ 0.012, 0.005 },
			{ 0.02, 0.006 },
			{ double.MaxValue, 0.008 }
		};

		#region PART 4, 4.2.5 Min. distance from bolts to end and edges of elements, Table 4.3

		#region IDetailingConstraints implementation

		public double GetMinimumBolt2EdgeDistance(IConnector connector)
		{
			throw NotImplemented();
		}

		public double GetMinimumAnchor2EdgeDistance(IConnector connector)
		{
			throw NotImplemented();
		}

		#endregion

		#region IBoltDetailingConstraints implementation

		public double GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType boltShearType, IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		{
			// Distances scale with the bore hole, not the bolt diameter; for example, a 0.022 hole
			// with a multiplier of 1.5 gives 0.033.
			double boreHole = connector.Properties.BoreHole;
			if (usePerpendicularShearForceDirection)
			{
				// Category A, Category B and plain shear use the bearing multiplier, while
				// Category C and preloaded shear use the preloaded one; any other shear type
				// throws NotSupportedException.
				return boltShearType switch
				{
					BoltShearType.Category_A or BoltShearType.Category_B or BoltShearType.SHEAR => steelSettings.Calculation.Checks.BoltToEdgeDistancePerpendicularToLoadBearing * boreHole,
					BoltShearType.Category_C or BoltShearType.PRELOADED_SHEAR => steelSettings.Calculation.Checks.BoltToEdgeDistancePerpendicularToLoadPreloaded * boreHole,
					_ => throw new NotSupportedException($"Unexpected BoltShearType: '{boltShearType}'")
				};
			}

			// Along the load direction, the shear type does not change the multiplier.
			return steelSettings.Calculation.Checks.BoltToEdgeDistanceParallelToLoad * boreHole;
		}

		#endregion

		#region IAnchorDetailingConstraints implementation

		public double GetMinimumAnchor2EdgeDistanceConsideringShearDirection(IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		{
			throw NotImplemented();
		}

		#endregion

		#endregion
		#region PART 4, 4.6.2 Plate thickness, point (5)

		#region IDetailingConstraints implementation

		public double GetMinimumPlateThicknessForBolts()
		{
			// Zero imposes no minimum plate thickness for bolts.
			return 0;
		}

		public double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector)
		{
			throw NotImplemented();
		}

		#endregion

		#endregion
		#region PART 4, 4.6.4.4 Fillet welds

		#region IDetailingConstraints implementation

		public double GetWeldMinLegSize(IWeldDetailingData weldDetailingData)
		{
			foreach (var WeldReference in FilletWeldMinLegSizeAllowed)
			{
				// The first entry whose key is at least the thickest part's thickness wins; for
				// example, 0.015 reaches the 0.02 step and needs a 0.006 leg.
				if (weldDetailingData.ConnPartsMaxThickness <= WeldReference.Key)
				{
					return WeldReference.Value;
				}
			}
			// Only NaN or positive infinity reaches this line, because every finite thickness is
			// at most double.MaxValue.
			return 0;
		}

		public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
		{
			return double.MaxValue;
		}

		public double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData)
		{
			// 6.2.2 Fillet welds (3)
			return weldDetailingData.ThicknessOfPlateConnectedByEdge;
		}

		/// <summary>
		/// Example: a 0.004 leg gives 0.032, so the 0.04 floor governs; a 0.006 leg gives 0.048.
		/// </summary>
		public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
		{
			// 6.2.2 Fillet welds (3)

			return Math.Max(8 * weldDetailingData.LegSize, 0.04);
		}

		#endregion

		#region, IWeldDetailingConstraints implementation

		public double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData)
		{
			throw NotImplemented();
		}

		public double GetFilletWeldMinThroatSizeConsideringDuctility(IOpenWeld weld, IWeldable connectedPart, IWeldFormulasContext weldCheckResData)
		{
			throw NotImplemented();
		}

		#endregion

		#region IDetailingConstraints, IWeldDetailingConstraints implementation

		public double GetMinimumPlateThicknessForWelds(IWeldable connectedPart)
		{
			// Zero imposes no minimum thickness for welded parts.
			return 0;
		}

		#endregion

		#endregion
		#region PART 4, 4.6.2.9 Spacing (Table 4.2, Table 4.3)

		#region IBoltDetailingConstraints implementation

		public double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData)
		{
			// The coefficient comes from the settings and is paired with the bore hole returned by
			// GetBolt2BoltSpacingDiameter.
			return steelSettings.Calculation.Checks.DistanceBetweenBolts;
		}

		#endregion

		#region IAnchorDetailingConstraints implementation

		public double GetAnchor2AnchorSpacingCoefficient()
		{
			throw NotImplemented();
		}

		#endregion

		public double GetBolt2BoltSpacingDiameter(IConnector connector)
		{
			// bore hole diameter as specified in Table 3.15
			return connector.Properties.BoreHole;
		}

		public double GetAnchor2AnchorSpacingDiameter(IConnector connector)
		{
			throw NotImplemented();
		}

		#endregion

		#region IPinDetailingConstraints implementation

		public double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		{
			throw NotImplemented();
		}

		public double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		{
			throw NotImplemented();
		}

		#endregion

		#region EC 3 part 1.8

		public double GetMaximumBoltGripLengthCoefficient()
		{
			throw NotImplemented();
		}

		#endregion

		private static Exception NotImplemented() => new NotImplementedException("DetailingConstraintsCHN - not implemented constraint");
	}
}
