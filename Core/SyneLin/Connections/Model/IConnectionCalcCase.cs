using System.Collections.Generic;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A load case of a connection to analyse: its model, the forces on its members' segments and how
    /// they are given.
    /// </summary>
    public interface IConnectionCalcCase
    {
        IConnectionModel Model { get; }

        CalcCaseLoadType CalcCaseType { get; }

        IList<InternalForceOnSegmentData> ForcesOnSegments { get; }
    }
}
