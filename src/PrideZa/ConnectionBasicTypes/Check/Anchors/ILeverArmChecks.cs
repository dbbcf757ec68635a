/*
 * Declares the lever-arm anchor shear check; IAnchorCommonChecks declares the same signature.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface ILeverArmChecks
	{
		void AnchorShearResistanceCheckLeverArm();
	}
}
