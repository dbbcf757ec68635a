using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace PrideZa.ConnectionCheck.CodeSpecificCalculations.CHN
{
    /// <summary>
    /// Bolt detailing data according to CHN.
    /// </summary>
    public interface IBoltDetailingDataCHN
    {
        /// <summary>
        /// Gets the distances from each bolt to plate edges parallel with CHNPart grid rows.
        /// </summary>
        IDictionary<int, IList<double>> BoltEdgeParallelDistances { get; }

        /// <summary>
        /// Gets the distances from each bolt to plate edges perpendicular to CHNPart grid rows.
        /// </summary>
        IDictionary<int, IList<double>> BoltEdgePerpendicularDistances { get; }

        /// <summary>
        /// Gets the bolt shear type.
	    /// </summary>
        BoltShearType BoltShearType { get; }
    }
}
