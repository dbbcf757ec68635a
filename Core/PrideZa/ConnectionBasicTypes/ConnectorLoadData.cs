using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// What the connector checks take from the analysis, by load case: the load cases' names, the
    /// connectors' forces, the bolts' bearing distances, the concrete blocks' stresses and the base
    /// plates' shear.
    /// </summary>
    public class ConnectorLoadData
    {
        public IDictionary<int, string> LoadCases { get; set; } = new Dictionary<int, string>();

        public IDictionary<int, BoltInternalForces> BoltInternalForcesLoadCases { get; set; } = new Dictionary<int, BoltInternalForces>();

        public IDictionary<int, BearingGeometryData> BearingGeometryDataByLoadCaseID { get; set; } = new Dictionary<int, BearingGeometryData>();

        public IDictionary<int, ConcreteBlocksStressData> ConcreteBlocksStressDataLoadCases { get; set; } = new Dictionary<int, ConcreteBlocksStressData>();

        public IDictionary<int, BasePlateShearData> BasePlateShearDataLoadCases { get; set; } = new Dictionary<int, BasePlateShearData>();
    }
}
