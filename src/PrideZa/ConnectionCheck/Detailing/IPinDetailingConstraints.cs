using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.Detailing.Data;

namespace PrideZa.ConnectionCheck.Detailing
{
	/// <summary>
	/// Interface for detailing constraints of pin
	/// </summary>
	public interface IPinDetailingConstraints
	{
		/// <summary>
		/// Gets minimum edge distance of pin
		/// </summary>
		/// <param name="pinDetailingData">DetailingData</param>
		/// <param name="plate">Relevant plate</param>
		/// <returns></returns>
		double GetMinimumEdgeDistance(IPinDetailingData pinDetailingData, IOpenPlate plate);

		/// <summary>
		/// Gets minimum end distance of pin
		/// </summary>
		/// <param name="pinDetailingData">DetailingData</param>
		/// <param name="plate">Relevant plate</param>
		/// <returns></returns>
		double GetMinimumEndDistance(IPinDetailingData pinDetailingData, IOpenPlate plate);
	}
}
