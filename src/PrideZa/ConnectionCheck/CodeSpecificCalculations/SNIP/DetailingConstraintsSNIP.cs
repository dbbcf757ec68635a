/*
 * Supplies SNIP detailing limits for bolts, anchors and welds. Bolt edge distance and spacing are
 * multiples of the bore hole, with larger coefficients when a plate's steel yield strength, read
 * at its thickness, is above 375e6. Anchors reuse the bearing-bolt edge rule. Minimum weld sizes
 * come from WeldDetailingConstraintsTableSNIP, which picks a size table by weld type and caps the
 * result by the thinnest connected part. Members returning 0 impose no limit, and the others throw
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP
{
	/// <summary>
	/// Defines detailing constraints for SNIP
	/// </summary>
	public class DetailingConstraintsSNIP : IDetailingConstraints
	{
		private readonly SteelRU steelSettings;
		public DetailingConstraintsSNIP(SteelRU steelSettings)
		{
			ArgumentNullException.ThrowIfNull(steelSettings);

			this.steelSettings = steelSettings;
		}

		public double GetMinimumBolt2EdgeDistance(IConnector connector)
			=> throw NotImplemented();

		public double GetMinimumAnchor2EdgeDistance(IConnector connector)
			=> throw NotImplemented();

		public double GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType boltShearType, IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
		{
			double coefMinEdgeDistance;
			double coefMinEdgeDistanceForMaximumFy;
			double coefMinEdgeDistanceForPerpendicularShearForceDirection;
			// Friction bolts use 1.3 in every case. Other shear types use 2.0 normally, 2.5 for
			// plates above the yield threshold and 1.35 across the force direction.
			if (boltShearType == BoltShearType.Friction)
			{
				coefMinEdgeDistance = 1.3;
				coefMinEdgeDistanceForMaximumFy = 1.3;
				coefMinEdgeDistanceForPerpendicularShearForceDirection = 1.3;
			}
			else
			{
				coefMinEdgeDistance = 2.0;
				coefMinEdgeDistanceForMaximumFy = 2.5;
				coefMinEdgeDistanceForPerpendicularShearForceDirection = 1.35;
			}

			double d = connector.Properties.BoreHole;
			// The perpendicular case ignores the plate material and scales only the bore hole.
			if (usePerpendicularShearForceDirection)
			{
				return coefMinEdgeDistanceForPerpendicularShearForceDirection * d;
			}
			else
			{
				// A material that is not IMatSteel yields 0 and so takes the lower coefficient.
				// Example: a bearing bolt with a 0.022 bore and Fy 355e6 gives 0.044, while Fy
				// 390e6 gives 0.055.
				double mateFy = (plate.Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFy(plate.Thickness) ?? 0;

				if (mateFy <= 375e6)
					return coefMinEdgeDistance * d;
				else
					return coefMinEdgeDistanceForMaximumFy * d;
			}
		}

		/// <inheritdoc/>
		public double GetMinimumAnchor2EdgeDistanceConsideringShearDirection(IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection)
			=> GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType.Bearing, connector, plate, usePerpendicularShearForceDirection);

		public double GetMinimumPlateThicknessForBolts()
			=> 0;

		public double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector)
			=> throw NotImplemented();

		public double GetWeldMinLegSize(IWeldDetailingData weldDetailingData)
		{
			return WeldDetailingConstraintsTableSNIP.GetWeldMinThickness(weldDetailingData);
		}

		/// <summary>
		/// Example: a thinnest connected part of 0.010 allows legs up to 0.012.
		/// </summary>
		public double GetWeldMaxLegSize(IWeldDetailingData weldDetailingData)
			=> 1.2 * weldDetailingData.ConnPartsMinThickness;

		public double GetFilletWeldMaxLegSizeConsideringLapJoint(IWeldDetailingData weldDetailingData)
			=> weldDetailingData.ThicknessOfPlateConnectedByEdge;

		/// <summary>
		/// Example: a leg size of 0.006 requires at least 0.024 of weld length.
		/// </summary>
		public double GetWeldMinLength(IWeldDetailingData weldDetailingData)
			=> 4 * weldDetailingData.LegSize;

		public double GetFilletWeldRecommendedMinThroatSize(IWeldDetailingData weldDetailingData)
			=> throw NotImplemented();

		public double GetFilletWeldMinThroatSizeConsideringDuctility(IOpenWeld weld, IWeldable connectedPart, IWeldFormulasContext weldCheckResData)
			=> throw NotImplemented();

		public double GetMinimumPlateThicknessForWelds(IWeldable connectedPart)
			=> 0;

		/// <summary>
		/// Minimum spacing
		/// </summary> 
		public double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData)
		{
			// If any connected plate has Fy above 375e6 the result is 3.0, otherwise 2.5; it
			// scales the bore hole from GetBolt2BoltSpacingDiameter.
			if (GetConnectedPlatesMaxFy(boltDetailingData) <= 375e6)
				return 2.5;
			else
				return 3.0;
		}

		public double GetAnchor2AnchorSpacingCoefficient()
			=> this.steelSettings.Calculation.Checks.DetailingAnchorSpacing;

		/// <summary>
		/// Bolt spacing scales the bore hole, whereas anchor spacing scales the nominal diameter.
		/// </summary>
		public double GetBolt2BoltSpacingDiameter(IConnector connector)
			=> connector.Properties.BoreHole;

		public double GetAnchor2AnchorSpacingDiameter(IConnector connector)
			=> connector.Properties.Diameter;

		private static double GetConnectedPlatesMaxFy(IBoltDetailingData boltDetailingData)
		{
			// Non-steel plates count as 0, and Enumerable.Max throws InvalidOperationException
			// when there are no grid parts.
			return boltDetailingData
			  .ConnectorGridParts
			  .Select(p => (p.Plate.Material as CI.StructModel.Libraries.Material.IMatSteel)?.GetFy(p.Plate.Thickness) ?? 0.0)
			  .Max();
		}

		public double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
			=> throw NotImplemented();

		public double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate)
			=> throw NotImplemented();

		public double GetMaximumBoltGripLengthCoefficient()
			=> throw NotImplemented();

		private static NotImplementedException NotImplemented()
			=> new NotImplementedException($"{nameof(DetailingConstraintsSNIP)} - not implemented constraint");
	}

	/// <summary>
	/// Groups a weld type and a welding type with an Ryn value and a size table whose keys bound
	/// the thickest connected part and whose values are minimum weld sizes.
	/// </summary>
	public class WeldConstraintTableSet
	{
		internal WeldTypeCode weldTypeCode { get; set; }
		internal WeldingTypeSNIP weldingTypeSNIP { get; set; }
		internal double Ryn { get; set; }
		internal IDictionary<double, double> WeldSizes { get; set; }
		public WeldConstraintTableSet(WeldTypeCode weldTypeCode, WeldingTypeSNIP weldingTypeSNIP, double Ryn, IDictionary<double, double> weldSizes)
		{
			this.weldTypeCode = weldTypeCode;
			this.weldingTypeSNIP = weldingTypeSNIP;
			this.Ryn = Ryn;
			this.WeldSizes = weldSizes;
		}
	}

	/// <summary>
	/// Holds one size table per weld type, all with the NotFriction welding type and an Ryn of
	/// double.MaxValue.
	/// </summary>
	public static class WeldDetailingConstraintsTableSNIP
	{
		private static readonly IList<WeldConstraintTableSet> weldConstraintTableItems = new List<WeldConstraintTableSet>()
	{
		       new WeldConstraintTableSet(
				   weldTypeCode: WeldTypeCode.Fillet, 
				   weldingTypeSNIP:WeldingTypeSNIP.NotFriction, 
				   Ryn: double.MaxValue, 
				   weldSizes: 
					new Dictionary<double,double>() 
					{ 
						{ 6e-3, 3e-3 },
						{ 11e-3 , 4e-3 },
						{ 17e-3 , 6e-3 },
						{ 23e-3 , 10e-3 },
						{ 33e-3 , 12e-3 },
						{ double.MaxValue, 16e-3 }
					}
			   ),
			   new WeldConstraintTableSet(
				   weldTypeCode: WeldTypeCode.Butt,  // full penetration butt weld is not in regulations
				   weldingTypeSNIP:WeldingTypeSNIP.NotFriction,  
				   Ryn: double.MaxValue,
				   weldSizes:
						new Dictionary<double,double>()
						{
							{6e-3, 3e-3},
							{11e-3 , 5e-3},
							{17e-3  , 8e-3},
							{23e-3  , 12e-3},
							{33e-3  , 16e-3},
							{double.MaxValue, 22e-3 }
						}
			   ),
			   new WeldConstraintTableSet(
				   weldTypeCode: WeldTypeCode.PartialPenetrationButt,  
				   weldingTypeSNIP:WeldingTypeSNIP.NotFriction,
				   Ryn: double.MaxValue,
				   weldSizes:
						new Dictionary<double,double>()
						{
							{6e-3, 3e-3},
							{11e-3 , 5e-3},
							{17e-3  , 8e-3},
							{23e-3  , 12e-3},
							{33e-3  , 16e-3},
							{double.MaxValue, 22e-3 }
						}
			   )
		};

		private static double GetWeldMinTableThickness(IWeldDetailingData weldDetailingData)
		{
			// Only a set whose weld type equals the code exactly is used, and ordering by Ryn
			// makes the smallest win; with no match the result is 0.
			var pair = weldConstraintTableItems
				.Where(w => w.weldTypeCode == weldDetailingData.WeldTypeCode)
				.ToList()
				.OrderBy(w => w.Ryn)
				.FirstOrDefault();
			if (pair != null)
			{
				foreach (var kvp in pair.WeldSizes)
				{
					// The comparison is strict: the first enumerated key above the thickest part
					// wins. For a fillet weld, 0.011 skips the 11e-3 row and gives 6e-3, while
					// 0.010 gives 4e-3.
					if (weldDetailingData.ConnPartsMaxThickness < kvp.Key)
						return kvp.Value;
				}
			}

			return 0.0;
		} 

		public static double GetWeldMinThickness(IWeldDetailingData weldDetailingData)
		{
			double weldMinTheoricalThickness = GetWeldMinTableThickness(weldDetailingData);

			// Example: for a Fillet code with a thickest part of 0.020, the table gives 10e-3. A
			// thinnest part of 0.008 then caps it at 0.008 for a one-sided fillet, or at 0.008 /
			// √2 ≈ 0.00566 otherwise.
			if (weldDetailingData.WeldTypeCode.IsOneSideFillet())
			{
				// table value limited by the minimum thickness of the connected parts
				return Math.Min(weldMinTheoricalThickness, weldDetailingData.ConnPartsMinThickness);
			}
			else if (weldDetailingData.WeldTypeCode.HasFlag(WeldTypeCode.Fillet))
			{
				// table value limited by the minimum thickness of the connected parts divided by sqrt(2)
				return Math.Min(weldMinTheoricalThickness, weldDetailingData.ConnPartsMinThickness / Math.Sqrt(2));
			}
			else
			{
				// at least for butt weld
				return weldMinTheoricalThickness;
			}
		}
	}
}
