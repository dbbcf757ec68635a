namespace PrideZa.ConnectionCheck.CodeSpecificCalculations
{
	using System.Collections.Generic;
	using SyneLin.Connections.Model;
	using PrideZa.ConnectionBasicTypes;

	/// <summary>
	/// Code-specific bolt bearing distances, returned as one value per bolt.
	/// </summary>
	public interface IBoltBearingDistancesCalculator
	{
		IList<double> GetCodeSpecificEdgeDistances(BearingGeometryData boltBearingDistances, IConnector connector);

		/// <summary>
		/// Gets bearing distance for each bolt.
		/// Distances are calculated due to WIHIN plate
		/// specified in code checks
		/// </summary>
		/// <param name="boltBearingDistances">Bearing Distances to free plate edges</param>
		/// <param name="connector"></param>
		/// <returns></returns>
		IList<double> GetCodeSpecificInterDistances(BearingGeometryData boltBearingDistances, IConnector connector);

		IList<double> GetCodeSpecificBoltBearingDistances(BearingGeometryData boltBearingDistances, IConnector connector);
	}
}
