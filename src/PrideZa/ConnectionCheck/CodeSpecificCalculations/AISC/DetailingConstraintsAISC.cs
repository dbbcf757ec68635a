using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.Detailing.Constraints;
using System;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.AISC
{
	/// <summary>
	/// Implements the detailing limits for bolts, anchors and welds under the US steel code;
	/// lengths are in meters. Members that throw NotImplementedException must not be reached for
	/// this code.
	/// </summary>
	public class DetailingConstraintsAISC : IDetailingConstraints
	{
		private readonly SteelUS steelSettings;

		public DetailingConstraintsAISC(SteelUS steelSettings)
		{
			// Spacing coefficients are read from these settings on every call, so a null here
			// would fail later, far from the cause.
			ArgumentNullException.ThrowIfNull(steelSettings);
			this.steelSettings = steelSettings;
		}

		#region Bolts

		/// <summary>
		/// Keys are bolt diameters in meters and values are minimum edge distances. The imperial
		/// keys pass through the same rounding as the lookup, so an exact inch size such as 0.0127
		/// still matches. Metric and imperial keys must stay distinct after rounding, or the
		/// initializer throws on a duplicate key.
		/// </summary>
		private readonly Dictionary<double, double> MinBolt2PlateEdgeDistances = new()
		{
			{ 0.012, 0.018 },
			{ 0.016, 0.022 },
			{ 0.020, 0.026 },
			{ 0.022, 0.028 },
			{ 0.024, 0.030 },
			{ 0.027, 0.034 },
			{ 0.030, 0.038 },
			{ 0.036, 0.046 },
			{ ConstraintsHelper.GetBoltDiameterRounded(0.0127), 0.01905 },
			{ ConstraintsHelper.GetBoltDiameterRounded(0.015875), 0.022225 },
			{ ConstraintsHelper.GetBoltDiameterRounded(0.019050), 0.0254 },
			{ ConstraintsHelper.GetBoltDiameterRounded(0.022225), 0.028575 },
			{ ConstraintsHelper.GetBoltDiameterRounded(0.025400), 0.03175 },
			{ ConstraintsHelper.GetBoltDiameterRounded(0.028575), 0.0381 },
			{ ConstraintsHelper.GetBoltDiameterRounded(0.031750), 0.041275 },
		};

		/// <summary>
		/// AISC 14th 2.1 (c) 1) a)
		/// </summary>
		/// <param name="connector">The bolt connector.</param>
		/// <returns>Minimum distance between the bolt hole center and the edge of the connected part, in meters.</returns>
		public double GetMinimumBolt2EdgeDistance(IConnector connector)
		{
			var diameter = connector.Properties.Diameter;
			// The diameter is rounded before the lookup so small floating differences still hit a
			// tabulated size.
			if (MinBolt2PlateEdgeDistances.TryGetValue(ConstraintsHelper.GetBoltDiameterRounded(diameter), out var minDistance))
				return minDistance;

			// A diameter outside the table falls back to 1.25 times the diameter; for example a
			// 0.040 m bolt gives 0.050 m.
			return 1.25 * diameter;
		}

		/// <summary>
		/// AISC does not have any special constraint. We can utilize constraint for bolts, because AISC approaches anchor as ordinary bolt.
		/// </summary>
		/// <param name="connector">The bolt connector.</param>
		/// <returns>Minimum distance between the bolt hole center and the edge of the connected part, in meters.</returns>
		public double GetMinimumAnchor2EdgeDistance(IConnector connector)
		{
			// Anchors use the bolt table unchanged, so any edit to the bolt rule also changes
			// anchors.
			return GetMinimumBolt2EdgeDistance(connector);
		}

		public double GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType boltShearType, IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		{
			throw NotImplemented();
		}

		public double GetMinimumAnchor2EdgeDistanceConsideringShearDirection(IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		{
			throw NotImplemented();
		}

		public double GetMinimumPlateThicknessForBolts()
		{
			// Zero means no minimum plate thickness is imposed for bolts.
			return 0;
		}

		public double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector)
		{
			throw NotImplemented();
		}

		#endregion

		#region Welds

		/// <summary>
		/// Fillet welds
		/// </summary>
		private readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new()
		{
			{ 0.00635, 0.003175 },
			{ 0.0127, 0.0047625 },
			{ 0.01905, 0.00635 },
			{ double.MaxValue, 0.0079375 }
		};

		/// <summary>
		/// Minimum effective throat of partial-joint-penetration (PJP) groove welds
		/// </summary>
		private readonly Dictionary<double, double> PJPWeldMinEffectiveThroatAllowed = new()
		{
			{ 0.00635, 0.003175 },
			{ 0.0127, 0.0047625 },
			{ 0.01905, 0.00635 },
			{ 0.0381, 0.0079375 },
			{ 0.05715, 0.009525 },
			{ 0.1524, 0.0127 },
			{ double.MaxValue, 0.015875 }
		};

		/// <summary>
		/// AISC 14th; Table J2.4
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		public double GetWeldMinLegSize(IWeldDetailingData weldDetailingData)
		{
			// Keys are upper limits of the thinner connected part, in ascending order. The first
			// key not less than the thickness wins, so the search depends on the dictionary
			// keeping insertion order.
			var allowedSizes = weldDetailingData.WeldTypeCode.IsPJP() ? PJPWeldMinEffectiveThroatAllowed : FilletWeldMinLegSizeAllowed;

			foreach (var sizeToAllowedSize in allowedSizes)
			{
				if (weldDetailingData.ConnPartsMinThickness <= sizeToAllowedSize.Key)
				{
					// The PJP throat is multiplied by √2 to express it as a leg size; for example
					// 0.0047625 m becomes about 0.00674 m.
					return weldDetailingData.WeldTypeCode.IsPJP() ? sizeToAllowedSize.Value * Math.Sqrt(2) : sizeToAllowedSize.Value;
				}
			}

			// This is reached only when the thickness exceeds every key, for example NaN, because
			// both tables end with double.MaxValue.
			return 0;
		}

		/// <summary>
		/// There are no constraints on max weld size in AISC
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
		{
			// Returning MaxValue means no upper limit; callers comparing against it never fail.
			return double.MaxValue;
		}

		/// <summary>
		/// AISC has constraint for fillet welds used in lap joints (i.e. edge fillet weld between two plates).
		/// The maximum size of fillet weld applied at the edge of a plate is limited by the thickness of the plate in AISC.
		/// </summary>
		/// <returns>Suitable max leg size.</returns>
		public double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData)
		{
			var plateThickness = weldDetailingData.ThicknessOfPlateConnectedByEdge;

			if (plateThickness <= 0.0047625)
			{
				// For example, a 0.004 m plate allows a 0.004 m weld.
				return plateThickness; // rule 2.b) - for plates up to 3/16 in thick, max size can be equal to thickness of the plate
			}
			else if (plateThickness <= 0.00635)
			{
				return 0.0047625; //rule 2.a) - welding of plates between 3/16 - 1/4 in thick  
			}
			else
			{
				// For example, a 0.010 m plate gives 0.010 − 0.0015875 = 0.0084125 m.
				return plateThickness - 0.0015875; // rule 3) - weld size can not be more than plate thickness - 1/16 in
			}
		}
		
		/// <summary>
		/// AISC 14th; J2.2b
		/// </summary>
		/// <param name="weldDetailingData"></param>
		/// <returns></returns>
		public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
		{
			// For example, a 0.006 m leg requires a length of at least 0.024 m.
			return 4 * weldDetailingData.LegSize;
		}

		public double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData)
		{
			throw NotImplemented();
		}

		public double GetFilletWeldMinThroatSizeConsideringDuctility(IOpenWeld weld, IWeldable connectedPart, IWeldFormulasContext weldCheckResData)
		{
			throw NotImplemented();
		}

		public double GetMinimumPlateThicknessForWelds(IWeldable connectedPart)
		{
			// Zero means no minimum plate thickness is imposed for welds.
			return 0;
		}

		#endregion

		#region Common for bolts and welds

		public double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData)
		{
			// The coefficient comes from user settings, not a fixed code value, and the bolt
			// detailing data is ignored.
			return steelSettings.Calculation.Checks.DistanceBetweenBolts;
		}

		public double GetAnchor2AnchorSpacingCoefficient()
		{
			return steelSettings.Calculation.Checks.AnchorDetailingMinimumPitch;
		}

		/// <summary>
		/// Spacing uses the nominal connector diameter, not the hole diameter.
		/// </summary>
		public double GetBolt2BoltSpacingDiameter(IConnector connector)
		{
			return connector.Properties.Diameter;
		}

		public double GetAnchor2AnchorSpacingDiameter(IConnector connector)
		{
			return connector.Properties.Diameter;
		}

		#endregion

		public double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		{
			throw NotImplemented();
		}

		public double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
		{
			throw NotImplemented();
		}

		public double GetMaximumBoltGripLengthCoefficient()
		{
			throw NotImplemented();
		}

		/// <summary>
		/// Builds the exception that every unsupported constraint throws, so all of them share one
		/// message.
		/// </summary>
		private static Exception NotImplemented()
		{
			return new NotImplementedException("DetailingConstraintsAISC - not implemented constraint");
		}
	}
}
