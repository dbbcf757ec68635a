using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>
	/// Anchor detailing limits supplied per design code; lengths are in meters.
	/// </summary>
	public interface IAnchorDetailingConstraints
	{
		/// <summary>
		/// Minimum distance between anchor center and free edge of plate
		/// </summary>
		/// <returns></returns>
		double GetMinimumAnchor2EdgeDistance(IConnector connector);

		/// <summary>
		/// Minimum distance between anchor center and free edge of plate considering anchor shear direction.
		/// </summary>
		/// <returns></returns>
		double GetMinimumAnchor2EdgeDistanceConsideringShearDirection(IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection);

		/// <summary>
		/// Coefficient for minimum distance between anchors, i.e.distance should be at least A * diameter of anchor
		/// </summary>
		/// <returns></returns>
		double GetAnchor2AnchorSpacingCoefficient();

		/// <summary>
		/// Diameter of anchor used for calculation of minimum distance between anchors
		/// </summary>
		/// <returns></returns>
		double GetAnchor2AnchorSpacingDiameter(IConnector connector);
	}
}
