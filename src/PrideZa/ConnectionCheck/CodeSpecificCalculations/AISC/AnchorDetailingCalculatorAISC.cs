/*
 * Adds AISC-specific anchor detailing checks on top of the shared ones that the base calculator
 * runs. ExecuteChecks runs the base checks first, then branches on the grid's anchor type: headed
 * studs get a length-to-diameter ratio check and a diameter cap, and bent reinforcement gets a
 * straight-extension check. The force case (shear only, tension only, both, or none) comes from
 * the anchor check results and sets the limits. Each failed check is appended to the shared
 * DetailingChecks collection, not thrown.
 */
using CI.Connections.Data.Detailing;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Helpers;
using AnalysisModelCreatorConnection.GenericCalculators;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using System;
using CI.Geometry2D;
using PrideZa.ConnectionCheck.Detailing.Constraints;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionBasicTypes;
using System.Linq;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

using System.ComponentModel.DataAnnotations;
using CI.StructModel.Libraries.Material;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.AISC
{
	public class AnchorDetailingCalculatorAISC : AnchorDetailingCalculator
	{
		/// <summary>
		/// Supplies the anchor type, concrete block, base plate thickness and hook geometry that
		/// the checks read.
		/// </summary>
		readonly IOpenAnchorGrid anchorGrid;
		/// <summary>
		/// Used here only to tell whether the anchors carry tension, shear or both.
		/// </summary>
		readonly IAnchorCheckResData anchorCheckResData;

		public AnchorDetailingCalculatorAISC(
			IConnector currentConnector,
			IOpenAnchorGrid anchorGrid,
			IAnchorDetailingData anchorDetailingData,
			IAnchorDetailingConstraints anchorDetailingConstraints,
			IDetailingChecks detailingChecks,
			IAnchorCheckResData anchorCheckResData)
			: base(
				  currentConnector,
				  anchorDetailingData,
				  anchorDetailingConstraints,
				  detailingChecks)
		{
			this.anchorGrid = anchorGrid;
			this.anchorCheckResData = anchorCheckResData;
		}

		public override void ExecuteChecks()
		{
			base.ExecuteChecks();
			ExecuteChecksForHeadedStud();
			ExecuteChecksForReinforcement();
		}

		void ExecuteChecksForHeadedStud()
		{
			if (anchorGrid.AnchorTypeData != AnchorType.HeadedStud)
			{
				return;
			}

			CheckMinimumLengthToDiameterRatioForHeadedStud();
			CheckMaximumDiameterForHeadedStud();
		}

		void ExecuteChecksForReinforcement()
		{
			if (anchorGrid.AnchorTypeData != AnchorType.BentReinforcement)
			{
				return;
			}

			CheckMinimumStraightExtensionLengthForReinforcement();
		}

		void CheckMinimumLengthToDiameterRatioForHeadedStud()
		{
			bool isTensionForce = AnchorCheckResultsHelper.IsTensionForce(anchorCheckResData);
			bool isShearForce = AnchorCheckResultsHelper.IsShearForce(anchorCheckResData);

			bool isLightWeightConcrete = GenericCalculatorAISC.IsLightWeightConcrete(anchorGrid.ConcreteBlock.Material.UnitMass);

			double minHdToDRatio;
			// Tension alone and tension combined with shear share the limit of 8 for normal
			// concrete or 10 for lightweight concrete; shear alone allows 5 or 7.
			if (IsShearForceOnly(isTensionForce, isShearForce))
			{
				minHdToDRatio = isLightWeightConcrete ? 7 : 5;
			}
			else if (IsTensionForceOnly(isTensionForce, isShearForce))
			{
				minHdToDRatio = isLightWeightConcrete ? 10 : 8;
			}
			else if (IsShearAndTensionInteraction(isTensionForce, isShearForce))
			{
				minHdToDRatio = isLightWeightConcrete ? 10 : 8;
			}
			else
			{
				return; // No force
			}

			// Example: a length of 0.15 and a diameter of 0.019 give a ratio of 7.9, which fails
			// the limit of 8 under tension but passes the limit of 5 under shear only.
			if (CurrentConnector.Length / CurrentConnector.Properties.Diameter < minHdToDRatio)
			{
				DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckMinimumLengthToDiameterRatioForHeadedStudAnchor(minHdToDRatio));
			}
		}

		void CheckMaximumDiameterForHeadedStud()
		{
			bool isTensionForce = AnchorCheckResultsHelper.IsTensionForce(anchorCheckResData);
			bool isShearForce = AnchorCheckResultsHelper.IsShearForce(anchorCheckResData);

			double maxD;
			// Every case other than shear alone, including no force at all, uses the smaller 0.75
			// in cap.
			if (IsShearForceOnly(isTensionForce, isShearForce))
			{
				maxD = GenericCalculatorCommon.InchesToMeters(1);
			}
			else
			{
				maxD = GenericCalculatorCommon.InchesToMeters(0.75);
			}

			double tp = anchorGrid.BasePlate.Thickness;
			// Example: a 0.006 plate gives 2.5 × tp = 0.015, which is below the 0.75 in (0.01905)
			// cap, so 0.015 governs.
			double Dmax = Math.Min(2.5 * tp, maxD);

			if (CurrentConnector.Properties.Diameter > Dmax)
			{
				DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckMaximumDiameterForHeadedStudAnchor(Dmax));
			}
		}

		void CheckMinimumStraightExtensionLengthForReinforcement()
		{
			double minLen = 12 * CurrentConnector.Properties.Diameter;
			// ReinforcementMandrelDiameter is treated as a multiple of the bar diameter. Example:
			// a hook of 0.25, a bar of 0.016 and a factor of 4 give 0.25 − 0.008 − 0.032 = 0.21,
			// which is above the 12d limit of 0.192, so nothing is appended.
			if (anchorGrid.AnchorHookLength - 0.5 * CurrentConnector.Properties.Diameter - 0.5 * anchorGrid.ReinforcementMandrelDiameter * CurrentConnector.Properties.Diameter < minLen)
			{
				DetailingChecks.AppendDetailingCheck(DetailingCheckHelper.CreateCheckMinimumStraightExtensionLengthForReinforcementAnchor(minLen));
			}
		}

		static bool IsShearForceOnly(bool isTensionForce, bool isShearForce)
		{
			return isShearForce && !isTensionForce;
		}

		static bool IsTensionForceOnly(bool isTensionForce, bool isShearForce)
		{
			return isTensionForce && !isShearForce;
		}

		static bool IsShearAndTensionInteraction(bool isTensionForce, bool isShearForce)
		{
			return isShearForce && isTensionForce;
		}
	}
}
