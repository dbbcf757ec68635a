using System.Linq;
using System;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using System.Collections.Generic;
using CI.StructModel.CodeEditions;

namespace AnalysisModelCreatorConnection.GenericCalculators
{
	public static class GenericCalculatorAISC
	{
		internal static double BoltShearResistance(double fnv, double area)
		{
			return fnv * area;
		}

		internal static double BoltTensionResistance(double fnt, double area)
		{
			return fnt * area;
		}

		internal static double BoltShearFillersReductionFactor(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs)
		{
			if (GetFillerPlatesThickness(allConnectedPlates, fillerPlatesIDs, out double fillerPlatesPackTh))
			{
				// 0.00635 m is 1/4 in.
				if (fillerPlatesPackTh > 0.00635)
				{
					// fillers thicker than 1/4 in.: 1 - 0.4 (t - 0.25) with t in inches, not less than 0.85
					return Math.Max(0.85, 1 - 0.2 / 0.0127 * (fillerPlatesPackTh - 0.00635));
				}
			}
			return 1.0;
		}
		
		internal static bool GetFillerPlatesThickness(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs, out double fillerPlatesPackTh)
		{
			fillerPlatesPackTh = double.NaN;
			// Plate ids that are missing from allConnectedPlates are ignored. The pack thickness
			// is the sum of the plates that are found.
			var fillerPlates = allConnectedPlates.ToList().FindAll(p => fillerPlatesIDs.Contains(p.UniqueId)); // thickness should be not null
			// With no matching plates this returns false and the output stays NaN, so callers must
			// check the result.
			if (fillerPlates != null && fillerPlates.Count > 0)
			{
				fillerPlatesPackTh = fillerPlates.Sum(p => p.Thickness);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns 0.85 only when two or more filler plates are found; otherwise it returns 1.0.
		/// </summary>
		internal static double PreloadedSlipResistanceBoltFillersReductionFactorHf(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs)
		{
			double factor = 1.0;
			if (ImplementFillersPreloadedBoltReductionHf(allConnectedPlates, fillerPlatesIDs, out double fillersReductionHf))
			{
				factor *= fillersReductionHf;
			}
			return factor;
		}
		private static bool ImplementFillersPreloadedBoltReductionHf(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs, out double fillersReductionHf)
		{
			fillersReductionHf = double.NaN;
			if (GetFillerPlatesCount(allConnectedPlates, fillerPlatesIDs, out int fillerPlatesPackCount))
			{
				if (fillerPlatesPackCount > 1)
				{
					fillersReductionHf = 0.85;
					return true;
				}
			}
			return false;
		}

		private static bool GetFillerPlatesCount(IList<IPlate> allConnectedPlates, IList<int> fillerPlatesIDs, out int fillerPlatesPackCount)
		{
			fillerPlatesPackCount = 0;
			var fillerPlates = allConnectedPlates.ToList().FindAll(p => fillerPlatesIDs.Contains(p.UniqueId)); // thickness should be not null
			if (fillerPlates != null && fillerPlates.Count > 0)
			{
				fillerPlatesPackCount = fillerPlates.Count;
				return true;
			}
			return false;
		}


		public static double GetStraightAnchorTensileStrength(double connectorFy, double connectorFu)
		{
			// Futa = min {Fu, 1.9 Fy, 125 ksi}
			var maxBoltFu = 8.6e+8; // N/m2 = 125 ksi
			// The smallest of the three values wins. For Fy = 250 MPa and Fu = 400 MPa the minimum
			// is 400 MPa; for Fu = 900 MPa it is the 860 MPa cap.
			return new double[] { maxBoltFu, 1.9 * connectorFy, connectorFu }.Min();
		}

		public static double GetStraightAnchorTensionResistance(double phiTension, double connectorTensileArea, double futa)
		{
			// Nsa = Ase-N * Futa, while Ase-N is tensile stress area of a single anchor
			return phiTension * connectorTensileArea * futa;
		}

		public static double GetReinforcementAnchorTensionResistance(double phiTension, double connectorTensileArea, double fy)
		{
			// Nsa = Ase-N * Fy, while Ase-N is tensile stress area of a single anchor
			return phiTension * connectorTensileArea * fy;
		}

		public static double GetStraightAnchorShearResistance(double phiShear, double connectorTensileArea, double futa)			
		{
			// Vsa = 0.6 * Ase-V * Futa: Step 1 ; while Ase-V is the shear tensile stress area (approximately 95 to 98% of Ase-N) of a single anchor
			return phiShear * 0.6 * connectorTensileArea * futa;
		}

		public static double GetHeadedStudAnchorShearResistance(double phiShear, double connectorTensileArea, double futa)
		{
			// Vsa = Ase-V * Futa: Step 3 ; while Ase-V is the shear tensile stress area (approximately 95 to 98% of Ase-N) of a single anchor
			return phiShear * connectorTensileArea * futa;
		}

		public static double GetReinforcementAnchorShearResistance(double phiShear, double connectorTensileArea, double fy)
		{
			// Vsa = 0.6 * Ase-V * Fy: Step 1 and Step 4 ; while Ase-V is the shear tensile stress area (approximately 95 to 98% of Ase-N) of a single anchor
			return phiShear * 0.6 * connectorTensileArea * fy;
		}

		public static bool UseStrengthModificationFactorsForAnchors(ICodeEditionData codeEditionData)
		{
			// In the ACI 318-25, the strength modification factors for anchors have been modified.
			// In the ACI 318-19 and earlier code editions, the strength modification factors were included in strength reduction (phi) factors.
			// In the ACI 318-25 and later code editions, the strength modification factors are not included in strength reduction (phi) factors.
			return IsConcreteCodeEdition25OrLater(codeEditionData);
		}

		public static bool ShouldCheckConcreteAndSteelInteractionIndependently(ICodeEditionData codeEditionData)
		{
			// In the ACI 318-25, the interaction between concrete and steel anchor capacity must be checked independently.
			// In the ACI 318-19 and earlier code editions, the interaction between concrete and steel anchor capacity is checked together.
			return IsConcreteCodeEdition25OrLater(codeEditionData);
		}

		private static bool IsConcreteCodeEdition25OrLater(ICodeEditionData codeEditionData)
		{
			// Any edition not listed throws, so adding a new edition needs a new arm here.
			return codeEditionData.ConcreteEdition switch
			{
				ConcreteCodeEdition.ACI318_14 => false,
				ConcreteCodeEdition.ACI318_19 => false,
				ConcreteCodeEdition.ACI318_25 => true,
				_ => throw new System.Runtime.CompilerServices.SwitchExpressionException(codeEditionData.ConcreteEdition)
			};
		}

		public static bool ShouldBeFactorPsiCmnConsideredAsOne(double caMin, double heff, double resultantCompressionForce, double ftAnc, double leverArm)
		{
			// When ASCE 7-16 Equations 17.6-89, 17.6-90, 17.6-91, 17.6-92, 17.6-93, and 17.6-94 are used:
			// 1. use psi cmn = 1.0 in Eq. 17.6-90 if edge distance, ca, is less than 1.5 heff
			// 2. use psi cmn = 1.0 in Eq. 17.6-90 if resultant compression force divided by design tensile strength of anchors is less than 0.8
			// 3. use psi cmn = 1.0 in Eq. 17.6-90 if lever arm divided by heff is greater than or equal to 1.5
			return caMin < 1.5 * heff || resultantCompressionForce / ftAnc < 0.8 || leverArm / heff >= 1.5;
		}

		public static bool UseAlternativeEquationForBasicBreakoutStrengthInTension(AnchorType anchorType, double heff)
		{
			// washer plate or headed stud anchors with 11 in. ≤ heff ≤ 25 in.
			return SyneLin.ConnectionCalculator.Helpers.AnchorCalculatorHelper.IsWasherPlateOrHeadedStudAnchor(anchorType) 
				&& GenericCalculatorCommon.InchesToMeters(11) <= heff && heff <= GenericCalculatorCommon.InchesToMeters(25);			
		}

		public static bool IsLightWeightConcrete(double density)
		{
			// GenericCalculatorCommon.PoundsPerCubicFootToKilogramPerCubicMetre(135) is approximately 2162.49 kg/m3
			return density < GenericCalculatorCommon.PoundsPerCubicFootToKilogramPerCubicMetre(135);
		}

		public static double GetReinforcementAnchorYieldStrength(IConnector connector)
		{
			// The ductility factor from the wrapper always scales fy here, whatever the
			// reinforcement material is.
			return connector.Properties.fy * SyneLin.Connections.Wrapper.ReinforcementConnectorProp.GetMinValidDuctilityFactor();
		}
	}
}
