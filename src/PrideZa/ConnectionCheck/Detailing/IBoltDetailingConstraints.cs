using SyneLin.Connections.Data;
using PrideZa.ConnectionCheck.Detailing.Data;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>
	/// Bolt detailing limits supplied per design code. An implementation may throw
	/// NotImplementedException for members its code does not define.
	/// </summary>
	public interface IBoltDetailingConstraints
	{
		/// <summary>
		/// Minimum distance between the bolt hole center and free edge of plate
		/// </summary>
		/// <returns></returns>
		double GetMinimumBolt2EdgeDistance(IConnector connector);

		/// <summary>
		/// Minimum distance between the bolt hole center and free edge of plate depending on shear force direction. Each code can have different behaviour.
		/// </summary>
		/// <returns></returns>
		double GetMinimumBolt2EdgeDistanceConsideringShearDirection(BoltShearType boltShearType, IConnector connector, IOpenPlate plate, bool usePerpendicularShearForceDirection);

		/// <summary>
		/// Minimum thickness of plate for bolts 
		/// </summary>
		/// <returns></returns>
		double GetMinimumPlateThicknessForBolts();

		/// <summary>
		/// Get maximum plate thickness needed to ensure ductile behaviour.
		/// </summary>
		/// <param name="plate"></param>
		/// <param name="connector"></param>
		/// <returns></returns>
		double GetMaximumPlateThicknessConsideringDuctility(IOpenConnectorGridPart plate, IConnector connector);

		/// <summary>
		/// Coefficient for minimum distance between bolt holes, i.e.distance should be at least A * diameter of bolt
		/// </summary>
		/// <returns></returns>
		double GetBolt2BoltSpacingCoefficient(IBoltDetailingData boltDetailingData);

		/// <summary>
		/// Diameter of bolt used for calculation of minimum distance between bolt holes
		/// </summary>
		/// <param name="connector"></param>
		/// <returns></returns>
		double GetBolt2BoltSpacingDiameter(IConnector connector);

		/// <summary>
		/// Coefficient for maximum grip length.
		/// </summary>
		/// <returns></returns>
		double GetMaximumBoltGripLengthCoefficient();
	}
}
