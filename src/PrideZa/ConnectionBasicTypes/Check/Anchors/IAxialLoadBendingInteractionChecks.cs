/*
 * Declares the steel tension-shear interaction check and a compression-bending interaction check.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface IAxialLoadBendingInteractionChecks
	{
		void InteractionTensionShearSteelCheck();

		void CompressionBendingInteractionCheck();
	}
}
