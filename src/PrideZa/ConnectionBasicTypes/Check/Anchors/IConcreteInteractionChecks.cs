/*
 * Declares one void concrete tension-shear interaction check for implementers to provide.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface IConcreteInteractionChecks
	{
		void InteractionTensionShearConcreteCheck();
	}
}
