/*
 * Computes bolt and weld strengths for the Hong Kong code. Bolt shear multiplies a Ps value read
 * through UtilHK by the tensile or gross area. It then reduces that value when the summed
 * thickness of the listed filler plates exceeds a third of the bolt diameter. Preloaded tension is
 * 0.9 times a preload of 0.7 × area × proof load. GetWeldDesignStrength returns the weld design
 * strength, the weld material strength, the weakest parent-part strength, and a flag telling
 * whether an EN electrode took a fixed value.
 */
using SyneLin.Connections.Model;
using System.Collections.Generic;
using System.Linq;
using SyneLin.ConnectionCalculator;
using CI.StructModel.Libraries.Material;

namespace AnalysisModelCreatorConnection.GenericCalculators
{
	public static class GenericCalculatorHK
	{
		internal static double BoltTensionResistance(double connectorTensileArea, double Pt)
		{
			return connectorTensileArea * Pt;
		}

		internal static double PreloadedBoltTensionResistance(IConnector connector)
		{
			return 0.9 * GetPreloadedForce(connector.Properties.GradeName, connector.Properties.ConnectorTensileArea);
		}

		internal static double BoltShearResistance(bool shearPlaneThread, IConnector connector, IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs)
		{
			// The tensile area is used when the shear plane crosses the thread; otherwise the
			// gross area is used.
			var connectorArea = shearPlaneThread ? connector.Properties.ConnectorTensileArea : connector.Properties.ConnectorGrossArea;
			double betaPL = UtilHK.GetSpecificBoltMaterialProperty(connector.Properties, "Ps"); //	Fb = Ps x Ar x βPL
			double resistance =  betaPL * connectorArea;

			if (ImplementPlatePackagingReduction(allConnectedPlates, fillerPlatesIDs, connector.Properties.Diameter, out double betaPacking))
			{
				resistance *= betaPacking;
			}
			return resistance;
		}

		private static bool ImplementPlatePackagingReduction(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs, double connectorDiameter, out double betaPacking)
		{
			betaPacking = double.NaN;
			if (GetPackingPlateThickness(allConnectedPlates, fillerPlatesIDs, out double fillerPlatesPackTh))
			{
				if (fillerPlatesPackTh > connectorDiameter / 3)
				{
					// For d = 0.02 m and packing of 0.01 m (above 0.00667): 0.18 / (0.16 + 0.03) ≈
					// 0.947.
					betaPacking = System.Math.Min(9.0 * connectorDiameter / (8.0 * connectorDiameter + 3 * fillerPlatesPackTh), 1.0);
					return true;
				}
			}
			return false;
		}

		private static bool GetPackingPlateThickness(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs, out double fillerPlatesPackTh)
		{
			fillerPlatesPackTh = double.NaN;
			// Plate thicknesses are summed for plates whose UniqueId appears in the list. If none
			// match, the method returns false and no packing reduction is applied.
			var fillerPlates = allConnectedPlates.ToList().FindAll(p => fillerPlatesIDs.Contains(p.UniqueId)); // thickness should be not null
			if (fillerPlates != null && fillerPlates.Count > 0)
			{
				fillerPlatesPackTh = fillerPlates.Sum(p => p.Thickness);
				return true;
			}
			return false;
		}

		internal static double GetPreloadedForce(string connectorGradeName, double connectorTensileArea)
		{
			double boltStrength = UtilHK.GetPreBoltMinProofLoad(connectorGradeName);
			return 0.7 * connectorTensileArea * boltStrength;
		}

		public static (double fillerMatStrength, double matStrength, double weldedPltStrength, bool IsWeldTypeA) GetWeldDesignStrength(IOpenWeld weld)
		{
			double MPBfu = AnalysisModelCreatorOperations.GetWeldMaterialFu(weld); // design material
			double pltStrength = GetMinimumTensileStrengthOfTheParentMaterial(weld.ConnectedParts);
			double weldFu;
			bool typeAusingENelectrode = false;

			if (IsEnElectrode(weld))
			{
				// For EN electrodes, weldFu is the lower of half the weld material strength and
				// 0.55 of the weakest plate strength.
				weldFu = System.Math.Min(0.5 * MPBfu, 0.55 * pltStrength);

				// lets EN1090 electrodes' ultimate strength ranges merged to the AWS electrode value when the limit is lower (0.55*pltStrength)
				double extraStrength = double.MaxValue;
				if (CI.Extension.IsEqual(pltStrength, 430e6, 1e5))
				{
					extraStrength = 220e6;
				}
				else if(CI.Extension.IsEqual(pltStrength, 510e6, 1e5))
				{
					extraStrength = 250e6;
				}

				// When the plate strength is within 1e5 Pa of 430 MPa or 510 MPa, a fixed 220 or
				// 250 MPa replaces weldFu if it does not exceed it. For example, with plate 430
				// MPa and weld 500 MPa, min(250, 236.5) = 236.5 ≥ 220, so the result is 220 and
				// the flag is true.
				typeAusingENelectrode = (extraStrength <= weldFu);
				weldFu = (true == typeAusingENelectrode) ? extraStrength : weldFu;
			}
			else
			{
				// Non-EN electrodes use 0.38 of the weld material strength, and the flag stays
				// false.
				weldFu = 0.38 * MPBfu;
			}
			return (weldFu, MPBfu, pltStrength, typeAusingENelectrode);
		}

		public static bool IsEnElectrode(IOpenWeld weld)
		{
			// Returns false when the welding material is not an IWeldingMaterialHKG.
			return weld.Material.WeldingMaterial is IWeldingMaterialHKG wldEcenYes ? wldEcenYes.EcenElectrode : false;
		}

		private static double GetMinimumTensileStrengthOfTheParentMaterial(IWeldable[] connectedParts)
		{
			if (connectedParts != null && connectedParts.Length != 0)
			{
				// A part whose material is not IMatSteel counts as 0, so any such part makes the
				// minimum 0. A null or empty array also returns 0.
				return connectedParts.Min(p => (p.Material is IMatSteel steelMaterial) ? steelMaterial.GetFu(p.Thickness) : 0);
			}
			else
			{
				return 0;
			}
		}
	}
}
