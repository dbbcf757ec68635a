/*
 * Extends the generic bolt detailing checks with one extra check. When the bolt's tension
 * utilisation outweighs its shear utilisation, it finds the connected plate whose thickness is
 * furthest beyond the ductility limit given by the constraints. If that plate exceeds its limit,
 * it records a single detailing check. ExecuteChecks runs the base checks first and then appends
 * this one to the same DetailingChecks collection.
 */
using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Connections.Data.Detailing;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.Detailing;
namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.EN
{
	public class BoltDetailingCalculatorEN : BoltDetailingCalculator
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BoltDetailingCalculatorEN"/> class.
		/// </summary>
		/// <param name="currentConnector">Current connector.</param>
		/// <param name="boltDetailingData">Bolt detailing data.</param>
		/// <param name="boltDetailingConstraints">Bolt detailing constraints.</param>
		/// <param name="baseCheckResData">Base check result data.</param>
		/// <param name="boltDetailingChecks">Bolt detailing checks.</param>
		public BoltDetailingCalculatorEN(IConnector currentConnector, IBoltDetailingData boltDetailingData, IBoltDetailingConstraints boltDetailingConstraints, IBaseCheckResData baseCheckResData, IDetailingChecks boltDetailingChecks)
			: base(currentConnector, boltDetailingData, boltDetailingConstraints, baseCheckResData, boltDetailingChecks)
		{
		}

		/// <inheritdoc />
		public override void ExecuteChecks()
		{
			base.ExecuteChecks();

			this.CheckMaximumPlateThicknessConsideringDuctility();
		}

		private void CheckMaximumPlateThicknessConsideringDuctility()
		{
			bool consider = false;
			// Only plain and preloaded bolt results carry the forces needed here; any other result
			// type leaves consider false, so the check is skipped.
			if (this.BaseCheckResData is IBoltCheckResData)
			{
				consider = IsTensionCheckDominant(
					(this.BaseCheckResData as IBoltCheckResData)!.BoltTensionForce,
					(this.BaseCheckResData as IBoltCheckResData)!.BoltTensionResistance,
					(this.BaseCheckResData as IBoltCheckResData)!.BoltShearForce,
					(this.BaseCheckResData as IBoltCheckResData)!.BoltShearResistance);
			}
			else if (this.BaseCheckResData is IPreloadedBoltCheckResData)
			{
				consider = IsTensionCheckDominant(
					(this.BaseCheckResData as IPreloadedBoltCheckResData)!.BoltTensionForce,
					(this.BaseCheckResData as IPreloadedBoltCheckResData)!.BoltTensionResistance,
					(this.BaseCheckResData as IPreloadedBoltCheckResData)!.BoltShearForce,
					(this.BaseCheckResData as IPreloadedBoltCheckResData)!.BoltShearResistance);
			}

			if (consider)
			{
				var maxRatioList = new List<(IOpenConnectorGridPart gridPart, double connectedMaximumThickness)>();
				// Filler plates, matched by their plate UniqueId, are left out. The HK, IS and
				// SNIP constraints in this document throw from
				// GetMaximumPlateThicknessConsideringDuctility, so this needs constraints that
				// implement it.
				foreach (IOpenConnectorGridPart plate in this.BoltDetailingData.ConnectorGridParts.Where(x => !this.BoltDetailingData.FillerPlates.Contains(x.Plate.UniqueId)))
				{
					maxRatioList.Add((plate, this.BoltDetailingConstraints.GetMaximumPlateThicknessConsideringDuctility(plate, this.CurrentConnector)));
				}

				// The plate with the largest thickness-to-limit ratio is picked and then compared
				// against its limit.
				var minMaxRatio = maxRatioList.MaxByCustom(x => x.gridPart.Plate.Thickness / x.connectedMaximumThickness);

				// Example: plates of 0.020 and 0.012, each with a limit of 0.016, give ratios 1.25
				// and 0.75. The 0.020 plate is checked, and because it exceeds 0.016 by more than
				// 1e-6, one check is appended. At most one check is added per call.
				if (minMaxRatio.gridPart.Plate.Thickness.IsGreater(minMaxRatio.connectedMaximumThickness, 1e-6))
				{
					this.DetailingChecks.AppendDetailingCheck(
						DetailingCheckHelper.CreateCheckMaximumPlateThicknessForBoltsConsideringDuctility(
							minMaxRatio.gridPart.Plate,
							minMaxRatio.connectedMaximumThickness));
				}
			}
		}

		private static bool IsTensionCheckDominant(double tensionForce, double tensionResistance, double shearForce, double shearResistance)
		{
			// Example: tension 80 of 100 (0.8) against shear 50 of 100 (0.5) makes tension
			// dominant; ratios equal within 1e-10 do not.
			return (tensionForce / tensionResistance).IsGreater(shearForce / shearResistance, 1e-10);
		}
	}
}
