using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.Plugin.Utilities;
using StructuralModelTools.Helpers.ConnectionBasicTypesExtensions;
using SyneLin.Connections;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionService;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The connection model of an item: built by the item's connection builder into its operations'
    /// model, in the item's script context, and what the editor reads of it.
    /// </summary>
    public class ConItemModel : IConItemModel
    {
        public ConItemModel(IConnItemPersitence connItemPersitence, IConnectionBuilder connectionBuilder, IScriptExecutionContext scriptContext)
        {
            ConnItemPersitence = connItemPersitence;
            ConnectionBuilder = connectionBuilder;
            ScriptContext = scriptContext;
            ConnectionOperations = new ConnectionOperations(connectionBuilder);
        }

        public IConnItemPersitence ConnItemPersitence { get; }

        public IConnectionBuilder ConnectionBuilder { get; }

        public IConnectionOperations ConnectionOperations { get; }

        public IScriptExecutionContext ScriptContext { get; }

        public IConnectionModel ConnectionModel => ConnectionOperations.ConnectionModel;

        /// <summary>
        /// Builds the model anew from the connection's data that its operations hold (its operations in
        /// their sequence, each with its data), and finishes it.
        /// </summary>
        public void FullRegenerateConnection()
        {
            ConnectionData data = ConnectionOperations.ConnectionData ?? (ConnectionOperations.ConnectionData = new ConnectionData());
            ConnectionOperations.ConnectionModel = ConnectionBuilder.BuildConnectionModel(ScriptContext, data);
            ConnectionOperations.FinishConnectionModel(ScriptContext);
        }

        /// <summary>The model of the connection's members alone, built apart from the item's model from its operations' data.</summary>
        public IConnectionModel CreateConModelOnlyBeams()
        {
            // Not disposed: that would dispose the item's builder it shares.
            return new ConnectionOperations(ConnectionBuilder).CreateConModelOnlyBeams(ScriptContext, ConnectionOperations.ConnectionData);
        }

        /// <summary>
        /// Each edge of a plate that lies on a plate of another member with no weld along it and no
        /// bolt grid joining the two: the edge's plate and index, the other plate and its edge's index
        /// (-1 where the edge lies on its face), a weld size of half the thinner plate, the weld's
        /// kind, and whether the edge's member is hollow.
        /// </summary>
        public IEnumerable<(IPlate EdgePlate, IPlate SurfacePlate, int EdgeIndex, int SurfaceIndex, double WeldSize, WeldTypeCode WeldTypeCode, bool IsHollow_OrUncoiledSection)> GetConnectedPlatesWithMissingWelds()
        {
            List<IPlate> plates = ConnectionModel.Beams.Values.SelectMany(b => b.Plates.Values).ToList();
            IEnumerable<(IPlate, IPlate)> pairs = plates.SelectMany(p => plates.Where(q => q.Beam != p.Beam), (p, q) => (p, q));
            ICollection<IWeld> welds = ConnectionModel.Welds.Values;
            ICollection<IFastenerGrid> grids = ConnectionModel.FastenerGrids.Values;
            return pairs.ToMissingWeldInfo(ref welds, ref grids, 1e-5, 1e-5, false)
                .Select(m => (m.Plate1, m.Plate2, m.Index1, m.Index2, 0.5 * Math.Min(m.Plate1.Thickness, m.Plate2.Thickness), m.WeldType, m.Plate1.Beam?.IsHollowSection() == true))
                .ToList();
        }

        /// <summary>The most shear planes of a bolt of the connection: the plates its grid joins, less one.</summary>
        public int MaxNumShearPlanes()
        {
            return ConnectionModel.FastenerGrids.Values.OfType<IBoltGrid>().Select(g => g.Parts.Count - 1).DefaultIfEmpty(0).Max();
        }

        /// <summary>A bolt grid of the connection carries shear.</summary>
        public bool IsBoltShearAvailable()
        {
            return ConnectionModel.FastenerGrids.Values.OfType<IBoltGrid>().Any(g => g.ApplyInteractionBolt != BoltShearType.None);
        }

        /// <summary>The members that cleat operations added (an added member keeps its operation's id in its low 16 bits).</summary>
        public int GetNumCleats()
        {
            Guid cleat = typeof(CleatCommand).ConnectionTypeID();
            var cleatOperations = ConnectionOperations.ConnectionData?.ManufacturingSequence.ManufacturingOperations.Where(o => o.ConnectionCommandId == cleat).Select(o => o.OperationId).ToList() ?? new List<int>();
            return ConnectionModel.Beams.Values.Count(b => b.IsAddedMember() && cleatOperations.Contains(b.OperationId & 0xFFFF));
        }
    }
}
