/*
 * Runs the shared weld detailing checks and then calls the inherited
 * CheckFilletWeldMaxUltimateStrength as one more check; the constructor only forwards its
 * arguments to the base class.
 */
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;
using PrideZa.ConnectionCheck.Detailing;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.IS
{
	/// <summary>
	/// Adds the fillet weld ultimate strength check after the shared weld checks.
	/// </summary>
	public class WeldDetailingCalculatorIS : WeldDetailingCalculator
	{
		public WeldDetailingCalculatorIS(IOpenWeld weld, IWeldDetailingData weldDetailingData, IWeldDetailingConstraints weldDetailingConstraints, IBaseCheckResData baseCheckResData, IDetailingChecks weldDetailingChecks)
			: base(weld, weldDetailingData, weldDetailingConstraints, baseCheckResData, weldDetailingChecks)
		{
		}

		public override void ExecuteChecks()
		{
			// The shared checks run first, so anything the extra call adds comes after their
			// results.
			base.ExecuteChecks();

			CheckFilletWeldMaxUltimateStrength();
		}
	}
}
