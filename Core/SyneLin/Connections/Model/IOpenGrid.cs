using System.Collections.Generic;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A grid of connectors: its connectors, the plates they pass through and its system.
    /// </summary>
    public interface IOpenGrid
    {
        int Id { get; }

        IList<IConnector> Fasteners { get; }

        IList<IOpenConnectorGridPart> ConnectedParts { get; }

        IMatrix44 LCS { get; }

        /// <summary>Whether a shear plane passes through the connectors' thread.</summary>
        bool ShearPlaneThread { get; }
    }
}
