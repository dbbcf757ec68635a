/*
 * Declares two void tension-shear interaction checks for stand-off anchors, covering steel and
 * concrete.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCheckTypes
{
	public interface IStandOffAnchorsInteractionChecks
	{
		void StandOffInteractionTensionShearSteelCheck();
		void StandOffInteractionTensionShearConcreteCheck();
	}
}
