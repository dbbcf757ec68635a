using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A load case of a connection to analyse, as the connection item builds it from a load
    /// effect: its id and name, the model and the forces on the members' segments.
    /// </summary>
    public class ConnectionCalcCase : IConnectionCalcCase
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public IConnectionModel Model { get; set; }

        public CalcCaseLoadType CalcCaseType { get; set; }

        public IList<InternalForceOnSegmentData> ForcesOnSegments { get; } = new List<InternalForceOnSegmentData>();
    }
}
