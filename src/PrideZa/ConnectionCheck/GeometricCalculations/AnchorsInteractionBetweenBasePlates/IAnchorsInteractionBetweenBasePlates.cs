using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates
{
	/// <summary>
	/// Detects anchors whose concrete failure zones overlap with anchors of other base plates.
	/// </summary>
	public interface IAnchorsInteractionBetweenBasePlates
	{
		// check if anchors interact in tension
		bool IsAnchorInteractingInTension(IConnector connector);

		// check if anchors interact in shear
		bool IsAnchorInteractingInShear(IConnector connector);

		// check if there are more anchors interacting on one concrete block 
		// and more concrete surfaces are interacting on different concrete blocks
		bool AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces();
	}
}
