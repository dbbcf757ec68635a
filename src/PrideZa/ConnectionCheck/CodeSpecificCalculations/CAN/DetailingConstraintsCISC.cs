/*
 * Provides the Canadian detailing limits that the shared detailing checks use. Bolt and anchor
 * edge distances come from a table keyed by rounded bolt diameter, with 1.25 times the diameter
 * for sizes that have no entry. Minimum fillet weld legs come from a table keyed by the thickness
 * of the thinnest connected part, and spacing coefficients are read from the SteelCAN settings.
 * Constraints with no rule here throw NotImplementedException, so callers must not request them
 * for this code.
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

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CAN
{
	public class DetailingConstraintsCISC : IDetailingConstraints
	{
		/// <summary>
		/// Source of the user-adjustable bolt and anchor spacing coefficients.
		/// </summary>
		private readonly SteelCAN steelSettings;

		public DetailingConstraintsCISC(SteelCAN steelSettings)
		{
			// Fails at construction, so the spacing getters never dereference a missing settings
			// object.
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Keys are bolt diameters: metric sizes first, then inch sizes passed through the same
		/// rounding as the lookup, so that an inch bolt matches its entry. Values are minimum edge
		/// distances. If a rounded inch size equalled a metric key, the initializer would throw on
		/// construction.
		/// </summary>
		readonly Dictionary<double, double> MinBolt2PlateEdgeDistances = new
			Dictionary<double, double>
		{
			{ 0.012, 0.022 },
			{ 0.016, 0.022 },
			{ 0.02, 0.026 },
			{ 0.022, 0.028 },
			{ 0.024, 0.030 },
			{ 0.027, 0.034 },
			{ 0.030, 0.038 },
			{ 0.036, 0.046 },

			{ ConstraintsHelper.GetBoltDiameterRounded(PrideZa.ConnectionCheck.Detailing.Constraints.ConstraintsHelper.Inch5_8), 0.022 },
			{ ConstraintsHelper.GetBoltDiameterRounded(PrideZa.ConnectionCheck.Detailing.Constraints.ConstraintsHelper.Inch3_4), 0.025 },
			{ ConstraintsHelper.GetBoltDiameterRounded(PrideZa.ConnectionCheck.Detailing.Constraints.ConstraintsHelper.Inch7_8), 0.028 },
			{ ConstraintsHelper.GetBoltDiameterRounded(PrideZa.ConnectionCheck.Detailing.Constraints.ConstraintsHelper.Inch1), 0.032 },
			{ ConstraintsHelper.GetBoltDiameterRounded(PrideZa.ConnectionCheck.Detailing.Constraints.ConstraintsHelper.Inch1_1_8), 0.038 },
			{ ConstraintsHelper.GetBoltDiameterRounded(PrideZa.ConnectionCheck.Detailing.Constraints.ConstraintsHelper.Inch1_1_4), 0.041 },
		};

		/// <summary>
		/// Maps upper bounds on the thinnest connected part's thickness to a minimum leg size; the
		/// double.MaxValue entry covers every finite thickness above the last step.
		/// </summary>
		readonly Dictionary<double, double> FilletWeldMinLegSizeAllowed = new
			Dictionary<double, double>
		{
			{ 0.0064, 0.003 },
			{ 0.0127, 0.005 },
			{ 0.019, 0.006 },
			{ double.MaxValue, 0.008 }
		};

		#region Commentary CSA S16:19, 27.3.5.2

		// (e)
		// The minimum distance from the centre of a bolt hole to an adjacent edge of any part in bearing-type
		// connections should not be less than 1.25 times the fastener diameter
		// This provision does not apply to welded construction, web penetrations for framing connections and
		// copes at beam flanges.

		#endregion

		#region IDetailingConstraints implementation

		public double GetMinimumBolt2EdgeDistance(IConnector connector)
		{
			double boltDiameter = connector.Properties.Diameter;

			// Example: a 0.020 bolt finds 0.026. A bolt of 0.014, if its rounded diameter has no
			// entry, falls back to 1.25 × 0.014 = 0.0175.
			if (MinBolt2PlateEdgeDistances.TryGetValue(ConstraintsHelper.GetBoltDiameterRounded(boltDiameter), out double minBolt2EdgeDist))
			{
				return minBolt2EdgeDist;
			}
			else
			{
				return 1.25 * boltDiameter;
			}
		}

		public double GetMinimumAnchor2EdgeDistance(IConnector connector)
		{
			// Anchors reuse the bolt table and its fallback unchanged.
			return GetMinimumBolt2EdgeDistance(connector);
		}

		#endregion

		#region IBoltDetailingConstraints implementation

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
			// Returns the value of the first entry whose key is at least the thinnest part's
			// thickness; for example, 0.010 reaches the 0.0127 step and needs a 0.005 leg.
			foreach (var WeldReference in FilletWeldMinLegSizeAllowed)
			{
				if (weldDetailingData.ConnPartsMinThickness <= WeldReference.Key)
				{
					return WeldReference.Value;
				}
			}
			// Reached only when the thickness is NaN or positive infinity, because every finite
			// value is at most double.MaxValue.
			return 0;
		}

		public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
		{
			// No upper limit is placed on the leg size.
			return double.MaxValue;
		}

		public double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData)
		{
			return weldDetailingData.ThicknessOfPlateConnectedByEdge;
		}

		public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
		{
			// Example: a 0.005 leg needs a weld length of at least 0.020.
			return 4 * weldDetailingData.LegSize;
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
			// The coefficient comes straight from the settings; the matching diameter is the
			// nominal one returned by GetBolt2BoltSpacingDiameter.
			return steelSettings.Calculation.Checks.DistanceBetweenBolts;
		}

		#endregion

		#region IAnchorDetailingConstraints implementation

		public double GetAnchor2AnchorSpacingCoefficient()
		{
			// The anchor pitch coefficient also comes from the settings and is paired with the
			// nominal diameter from GetAnchor2AnchorSpacingDiameter.
			return steelSettings.Calculation.Checks.AnchorDetailingMinimumPitch;
		}

		#endregion

		public double GetBolt2BoltSpacingDiameter(IConnector connector)
		{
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
		/// Returns the exception instead of throwing it, so each unsupported member reads throw
		/// NotImplemented() and the message names this class.
		/// </summary>
		private static Exception NotImplemented() => new NotImplementedException("DetailingConstraintsCISC - not implemented constraint");
	}
}
