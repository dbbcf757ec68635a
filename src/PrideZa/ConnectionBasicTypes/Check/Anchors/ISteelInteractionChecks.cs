/*
 * Declares the steel tension-shear check; IAxialLoadBendingInteractionChecks has the same
 * signature.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface ISteelInteractionChecks
	{
		void InteractionTensionShearSteelCheck();
	}
}
