/*
 * Supplies Australian detailing limits to the shared detailing checks through
 * IDetailingConstraints. Limits come from the SteelAUS settings given to the constructor (edge
 * factor, bolt spacing, anchor pitch), from a fixed fillet weld leg table, or from constants,
 * where zero means no minimum and double.MaxValue means no maximum. Anchors reuse the bolt edge
 * rule, and the remaining constraints all throw through one shared factory.
 */
using System.Linq;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.AUS
{
	/// <summary>
	/// Detailing constraints for the Australian code. Unsupported checks throw
	/// NotImplementedException.
	/// </summary>
	public class DetailingConstraintsAUS : IDetailingConstraints
	{
		/// <summary>
		/// Every settings-based limit is read through this reference at call time.
		/// </summary>
		private readonly SteelAUS steelSettings;

		public DetailingConstraintsAUS(SteelAUS steelSettings)
		{
			// A null settings object fails here at construction rather than at the first
			// settings-based lookup.
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Keys are ascending upper bounds in metres on the thicker part's thickness, with
		/// double.MaxValue as the catch-all. GetWeldMinLegSize takes the first key not exceeded and
		/// relies on insertion-order enumeration, so the entries must stay in ascending order.
		/// </summary>
		readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new
			Dictionary<double, double>
		{
			{ 0.007, 0.003 },
			{ 0.010, 0.004 },
			{ 0.015, 0.005 },
			{ double.MaxValue, 0.006 }
		};

		#region PART 4, 4.2.5 Min. distance from bolts to end and edges of elements, Table 4.3

		#region IDetailingConstraints implementation

		/// <summary>
		/// Edge distance is a settings factor times the nominal diameter. For example, a factor of
		/// 1.5 and a 0.02 m bolt give 0.03 m.
		/// </summary>
		public double GetMinimumBolt2EdgeDistance(IConnector connector)
		{
			// Standards Australia AS 4100 - 2020, table 9.5.2
			return steelSettings.Calculation.Checks.DistanceBetweenBoltsAndEdge * connector.Properties.Diameter;
		}

		public double GetMinimumAnchor2EdgeDistance(IConnector connector)
		{
			// Anchors get the same factor times nominal diameter as bolts, so a 0.024 m anchor
			// with a factor of 1.5 gets 0.036 m.
			return GetMinimumBolt2EdgeDistance(connector);
		}

		#endregion

		#region IBoltDetailingConstraints implementation

		/// <summary>
		/// Only the plain edge distance is provided for this code; the shear-direction-aware
		/// variants throw.
		/// </summary>
		public double GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType boltShearType, IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		{
			throw NotImplemented();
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
			// Zero means no minimum plate thickness applies for bolts.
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

		/// <summary>
		/// Selects the row by the thicker part, then caps the result at the thinner part's
		/// thickness. For example, parts of 0.012 m and 0.003 m give min(0.005, 0.003) = 0.003 m.
		/// </summary>
		public double GetWeldMinLegSize(IWeldDetailingData weldDetailingData)
		{
			foreach (var WeldReference in FilletWeldMinLegSizeAllowed)
			{
				if (weldDetailingData.ConnPartsMaxThickness <= WeldReference.Key)
				{
					return Math.Min(WeldReference.Value, weldDetailingData.ConnPartsMinThickness);
				}
			}
			// Reached only for NaN thickness, because the last key is double.MaxValue and any
			// comparison with NaN is false.
			return 0;
		}

		public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
		{
			// double.MaxValue means this check sets no upper leg limit.
			return double.MaxValue;
		}

		public double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData)
		{
			// In a lap joint the leg may not exceed the thickness of the plate welded along its
			// edge, so a 0.008 m plate allows at most 0.008 m.
			return weldDetailingData.ThicknessOfPlateConnectedByEdge;
		}

		/// <summary>
		/// Zero means no minimum weld length is enforced.
		/// </summary>
		public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
		{
			return 0;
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
			// Zero means welds impose no minimum plate thickness.
			return 0;
		}

		#endregion

		#endregion
		#region PART 4, 4.6.2.9 Spacing (Table 4.2, Table 4.3)

		#region IBoltDetailingConstraints implementation

		public double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData)
		{
			return steelSettings.Calculation.Checks.DistanceBetweenBolts;
		}

		#endregion

		#region IAnchorDetailingConstraints implementation

		/// <summary>
		/// Anchor pitch uses its own setting, separate from the bolt spacing coefficient.
		/// </summary>
		public double GetAnchor2AnchorSpacingCoefficient()
		{
			return steelSettings.Calculation.Checks.AnchorDetailingMinimumPitch;
		}

		#endregion

		public double GetBolt2BoltSpacingDiameter(IConnector connector)
		{
			// Bolt and anchor spacing both use the nominal diameter, not the bore hole.
			return connector.Properties.Diameter;
		}

		public double GetAnchor2AnchorSpacingDiameter(IConnector connector)
		{
			return connector.Properties.Diameter;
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

		/// <summary>
		/// One factory gives every unsupported constraint the same exception type and a message
		/// naming this class.
		/// </summary>
		private static Exception NotImplemented() => new NotImplementedException("DetailingConstraintsAUS - not implemented constraint");
	}
}
