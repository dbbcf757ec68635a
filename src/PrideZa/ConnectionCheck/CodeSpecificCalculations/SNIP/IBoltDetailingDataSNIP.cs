namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.SNIP
{
	using System.Collections.Generic;
	using SyneLin.Connections.Data;

	/// <summary>
	/// Bolt detailing data according to SNIP.
	/// </summary>
	public interface IBoltDetailingDataSNIP
	{
		/// <summary>
		/// Gets the distances from each (pre)loaded bolt to plate edges parallel with plate grid rows.
		/// </summary>
		IDictionary<int, IList<double>> BoltEdgeParallelDistances { get; }

		/// <summary>
		/// Gets the distances from each (pre)loaded bolt to plate edges perpendicular to plate grid rows.
		/// </summary>
		IDictionary<int, IList<double>> BoltEdgePerpendicularDistances { get; }

		/// <summary>
		/// Gets the bolt shear type.
		/// </summary>
		BoltShearType BoltShearType { get; }
	}
}
