/*
 * Declares one void tension-shear interaction check that combines steel and concrete.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface ISteelConcreteInteractionChecks
	{
		void InteractionTensionShearSteelConcreteCheck();
	}
}
