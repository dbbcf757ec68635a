using System.Collections.Generic;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The model side of a connection item: its stored data, the connection model built from it
    /// with the builder and the operations, the script context the build ran in, and what the
    /// editor asks of the model (its members alone, its plates that meet with no weld, its bolts'
    /// shear planes and its cleats).
    /// </summary>
    public interface IConItemModel
    {
        IConnItemPersitence ConnItemPersitence { get; }

        IConnectionModel ConnectionModel { get; }

        IScriptExecutionContext ScriptContext { get; }

        IConnectionBuilder ConnectionBuilder { get; }

        IConnectionOperations ConnectionOperations { get; }

        void FullRegenerateConnection();

        IConnectionModel CreateConModelOnlyBeams();

        IEnumerable<(IPlate EdgePlate, IPlate SurfacePlate, int EdgeIndex, int SurfaceIndex, double WeldSize, WeldTypeCode WeldTypeCode, bool IsHollow_OrUncoiledSection)> GetConnectedPlatesWithMissingWelds();

        int MaxNumShearPlanes();

        bool IsBoltShearAvailable();

        int GetNumCleats();
    }
}
