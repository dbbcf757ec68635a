/*
 * Declares the common anchor checks and ExecuteChecks as void methods, so none returns a result.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface IAnchorCommonChecks
	{
		/// <summary>
		/// Callers using this interface who omit the argument pass false.
		/// </summary>
		void BoltTensionResistanceCheck(bool defaultCalculation = false);

		void ConeTensionBreakoutResistanceCheck();

		void ConcretePullOutResistanceCheck();

		void ConcreteSideFaceBlowOutResistanceCheck();

		void AnchorShearResistanceCheck();

		/// <summary>
		/// ILeverArmChecks declares the same signature, so one public method can satisfy both
		/// interfaces.
		/// </summary>
		void AnchorShearResistanceCheckLeverArm();

		void ConcreteShearBreakOutResistanceCheck();

		void ConcreteShearPryOutResistanceCheck();

		void InteractionTensionShearCheck();

		void ExecuteChecks();
	}
}
