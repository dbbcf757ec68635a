/*
 * Computes Eurocode-style anchor and bolt resistances; some formulas are labelled for other
 * standards. Coefficients and partial safety factors (k2, k6, k7, alpha_b, alpha_v) are computed
 * separately, and the caller multiplies them into characteristic resistances.
 * AnchorDesignResistance then divides a characteristic value by the chosen factor. Strengths are
 * in pascals, so thresholds such as 500000000 are compared in Pa, while alpha_b converts fy to MPa
 * first. Only BoltShearResistance chains its own helpers, picking both area and alpha_v from
 * whether the thread lies in the shear plane.
 */
using System;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using CI.StructModel.Libraries.Material.ECEN;
using SyneLin.Connections.Wrapper;

namespace AnalysisModelCreatorConnection.GenericCalculators
{
	public static class GenericCalculatorEN
	{
		public static double AnchorDesignResistance(double characteristicResistance, double partialSafetyFactor)
		{
			return characteristicResistance / partialSafetyFactor;
		}

		public static double GetAnchorCoefficientK6(double boltFub)
		{
			//2.1. norm 8.5.2.3
			return boltFub <= 500000000 ? 0.6 : 0.5;
		}

		public static double PartialSafetyFactorForAnchorShearResistance(double connectorFy, double connectorFu)
		{
			//2.1. norm 8.5.2.3
			if (!(connectorFu <= 800000000) || !(connectorFy / connectorFu <= 0.8))
			{
				return 1.5;
			}
			// For fy 240 MPa and fu 400 MPa, fu/fy = 1.667, which is returned. For fy 640 MPa and
			// fu 800 MPa, the ratio of 1.25 meets the floor exactly.
			return Math.Max(1.25, 1.0 * connectorFu / connectorFy);
		}

		public static double PartialSafetyFactorForAnchorTensionResistance(double connectorFy, double connectorFu)
		{
			//2.1. norm 8.5.2.3
			return Math.Max(1.4, 1.2 * connectorFu / connectorFy);
		}

		public static double CoefficientK2ForCountersunkAnchors()
		{
			return 0.9;
		}

		public static double BoltShearResistance(double tensileArea, double grossArea, double fub, double gammaM2, bool shearPlaneThread, string gradeName, double betaP)
		{
			var A = GetShearArea(tensileArea, grossArea, shearPlaneThread);
			var alphaV = GetAlphaV(gradeName, shearPlaneThread);
			// betaP is applied as a further multiplier on top of the area and alpha_v, which are
			// both chosen by shearPlaneThread.
			return betaP * alphaV * fub * A / gammaM2;
		}

		public static double GetShearArea(double tensileArea, double grossArea, bool shearPlaneThread)
		{
			if (!shearPlaneThread)
			{
				// shear plane does not pass through the threaded portion of the bolt -> gross area
				return grossArea;
			}
			return tensileArea;
		}

		public static double GetAlphaV(string gradeName, bool shearPlaneThread)
		{
			if (!shearPlaneThread)
			{
				/*
				Eurocode 3, Part 1-8: Design of joints, CSN EN 1993-1-8, Table 3.4
				- shear plane passing through the unthreaded portion of a bolt
				*/
				return 0.6;
			}

			// Only the listed grade names keep 0.6 with a threaded shear plane; any other name,
			// including null, gets 0.5.
			switch (gradeName)
			{
				case "A307":
				case "A325":
				case "A307M":
				case "A325M":
				case "4.6":
				case "5.6":
				case "8.8":
				/*
				CSN EN 1993-1-8, Table 3.4
				- shear plane passing through the threaded portion of a bolt
				- class 4.6, 5.6, 8.8
				*/
				return 0.6;

				default:
				return 0.5;
			}
		}

		public static double GetAnchorWasherPlateOrHookReductionFactorAlphaB(double fy)
		{
			// fy in Pa is converted to MPa and clamped to 235..640, so the result stays between
			// 0.248 and 0.3695. For example, fy 355e6 gives 0.44 - 0.1065 = 0.3335.
			return 0.44 - 0.0003 * Math.Max(235, Math.Min(640, fy / 1000000));
		}

		public static double AnchorStraightShearResistanceCharacteristic(double vrks0, double coeffK7)
		{
			//Formula 7.1.18-1 in CHB-606-2011
			return vrks0 * coeffK7;
		}
		public static double GetStraightAnchorVrks0(double coeffK6, double fu, double shearArea)
		{
			//Formula 7.1.18-1 in CHB-606-2011
			return coeffK6 * shearArea * fu;
		}

		public static double GetStraightAnchorCoeffK7(double elongation)
		{
			//Formula 7.1.18-1 in CHB-606-2011
			if (elongation < 0.08)
				return 0.8;
			return 1.0;
		}

		public static double AnchorWasherPlateOrHookShearResistance(double alpha_b_EN, double connectorFu, double connectorTensileArea, double gamma_M2_EN)
		{
			//8.5.2.3. (2) Table 8.4 - Shear resistance of anchors
			return alpha_b_EN * connectorFu * connectorTensileArea / gamma_M2_EN;
		}

		public static double AnchorReinforcementShearResistanceCharacteristic(double connectorFu, double connectorGrossArea)
		{
			//Table 7.3.3-3 No.4 in ACI 355.2
			return connectorFu * connectorGrossArea / Math.Sqrt(3);
		}

		public static double AnchorHeadedStudShearResistanceCharacteristic(double coefficientK6, double connectorGrossArea, double connectorFu, double reductionFactorForConcrete)
		{
			// EN 1992-4:2018
			//Table 7.3.3-3 No.5. in ACI 355.2
			return coefficientK6 * connectorGrossArea * connectorFu * reductionFactorForConcrete;
		}

		public static bool UseReductionForHeadedStudShearResistance(double heff, double connectorDiameter, double concreteStrength)
		{
			// The reduction applies only when both conditions hold: heff/d below 5 and concrete
			// strength below 20 MPa (2e+7 Pa).
			return heff / connectorDiameter < 5 && concreteStrength < 2e+7;
		}

		public static double GetReductionFactorForHeadedStudShearResistance(bool useReductionFactor)
		{
			if (useReductionFactor)
			{
				return 0.8;
			}
			return 1.0;
		}

		public static double AnchorStraightTensionResistanceCharacteristic(double decreasingCoefficient, double connectorFu, double connectorTensileArea)
		{
			//Table 7.3.2-5 in CHB-606-2011
			return decreasingCoefficient * connectorFu * connectorTensileArea;
		}

		public static double AnchorWasherPlateOrHookTensionResistanceCharacteristic(double decreasingCoefficient, double connectorFu, double connectorTensileArea, double coeffK2CountersunkAnchors)
		{
			//Formula 7.1.17-1 in CHB-606-2011
			return decreasingCoefficient * connectorFu * connectorTensileArea * coeffK2CountersunkAnchors;
		}

		public static double AnchorHeadedStudTensionResistanceCharacteristic(double connectorFu, double connectorGrossArea)
		{
			//Table 7.3.2-5 in CHB-606-2011
			return connectorFu * connectorGrossArea;
		}

		public static double AnchorReinforcementTensionResistanceCharacteristic(double connectorFu, double connectorGrossArea)
		{
			//Table 7.3.2-5 in CHB-606-2011
			return connectorFu * connectorGrossArea;
		}

		public static double GetReinforcementAnchorYieldStrength(IConnector connector, IMatReinforcementECEN reinforcementECEN)
		{
			// Reinforcement whose material fails this check has fy scaled by the minimum valid
			// ductility factor; otherwise fy is used unchanged.
			if (!ReinforcementConnectorProp.IsBilinerWithAnInclinedTopBranchAndValidDuctilityFactor(reinforcementECEN))
			{
				return connector.Properties.fy * ReinforcementConnectorProp.GetMinValidDuctilityFactor();
			}

			return connector.Properties.fy;
		}
	}
}
