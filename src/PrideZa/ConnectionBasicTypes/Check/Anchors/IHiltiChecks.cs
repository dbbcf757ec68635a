/*
 * Declares one void anchor bearing resistance check that implementers must provide.
 */
namespace PrideZa.ConnectionBasicTypes.Check.Anchors
{
	public interface IHiltiChecks
	{
		void AnchorBearingResistanceCheck();
	}
}
