using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using CI.StructModel.Sync;
using SyneLin.ConnectionCalculator.Helpers;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Unity;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// The connection model's anchoring: the anchor grids on each concrete block, and the plates they bear on it with;
    /// and what the editor asks of its parts: ids, kinds and the angle a plate is drawn at.
    /// </summary>
    public static class ConnectionModelHelper
    {
        /// <summary>The anchor grids that go into each concrete block, by block.</summary>
        public static IDictionary<IConcreteBlock, IList<IAnchorGrid>> AnchoringBlocks(IConnectionModel connectionModel)
        {
            var blocks = new Dictionary<IConcreteBlock, IList<IAnchorGrid>>();
            foreach (IAnchorGrid grid in AnalysisModelCreatorOperations.GetBasePlateAnchorings(connectionModel))
            {
                if (!blocks.TryGetValue(grid.ConcreteBlock, out IList<IAnchorGrid> grids))
                {
                    blocks[grid.ConcreteBlock] = grids = new List<IAnchorGrid>();
                }
                grids.Add(grid);
            }
            return blocks;
        }

        /// <summary>The plates the anchor grids bear on their block with, each once.</summary>
        public static IList<IPlate> BasePlates(IList<IAnchorGrid> anchorGrids)
        {
            return anchorGrids.Select(AnalysisModelCreatorOperations.AnchorBasePlateFoundation).Where(p => p != null).Distinct().ToList();
        }

        /// <summary>The anchor grid that holds the anchor of the id; null where none does.</summary>
        public static IAnchorGrid AnchorGrid(int anchorId, IConnectionModel connectionModel)
        {
            return connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().FirstOrDefault(g => g.Connectors.Any(c => c.UniqueId == anchorId));
        }

        /// <summary>The anchor grids in the same concrete block as the grid, the grid among them; none for no grid.</summary>
        public static IList<IAnchorGrid> AnchorGridsGroup(IAnchorGrid anchorGrid, IConnectionModel connectionModel)
        {
            if (anchorGrid == null)
            {
                return new List<IAnchorGrid>();
            }
            return anchorGrid.ConcreteBlock != null && AnchoringBlocks(connectionModel).TryGetValue(anchorGrid.ConcreteBlock, out IList<IAnchorGrid> grids) ? grids : new List<IAnchorGrid> { anchorGrid };
        }

        /// <summary>Whether the connection has a base plate: an anchor grid.</summary>
        public static bool GetIsDataBp(IConnectionModel connectionModel)
        {
            return connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().Any();
        }

        /// <summary>Whether the bolts of every bolt grid take tension and shear in interaction (their shear type is none of the others).</summary>
        public static bool AreAllBoltsShearTypesInteraction(IConnectionModel connectionModel)
        {
            return connectionModel.ConnectorGrids.Values.OfType<IBoltGrid>().All(g => g.ApplyInteractionBolt == BoltShearType.None);
        }

        /// <summary>Whether the connection has anchors and all of them are straight.</summary>
        public static bool AreAnchorsStraight(IConnectionModel connectionModel)
        {
            var grids = connectionModel.ConnectorGrids.Values.OfType<IAnchorGrid>().ToList();
            return grids.Any() && grids.All(g => AnchorCalculatorHelper.IsStraightAnchor(g.AnchorTypeData));
        }

        /// <summary>The plates by their ids.</summary>
        public static IDictionary<int, IPlate> GetUniqueIdPlates(IDictionary<int, IPlate> plates)
        {
            var byId = new Dictionary<int, IPlate>();
            foreach (IPlate plate in plates.Values)
            {
                byId[plate.UniqueId] = plate;
            }
            return byId;
        }

        /// <summary>
        /// The welds by the id their check results have: their id (the front side), and with the rear
        /// sides also their negative id (AnalysisModelCreatorOperations.GetProperWeldPlateId).
        /// </summary>
        public static IDictionary<int, IWeld> GetUniqueIdWelds(IDictionary<int, IWeld> welds, bool withRearSides)
        {
            var byId = new Dictionary<int, IWeld>();
            foreach (IWeld weld in welds.Values.Where(w => w != null))
            {
                byId[AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, false)] = weld;
                if (withRearSides)
                {
                    byId[AnalysisModelCreatorOperations.GetProperWeldPlateId(weld, true)] = weld;
                }
            }
            return byId;
        }

        /// <summary>
        /// The angle (rad) the plate's drawing in its system is turned by so that the global Z axis in its
        /// plane points up; for a plate across Z, so that the global X axis points right.
        /// </summary>
        public static double CalculatePlateAngle(IPlate plate)
        {
            Vector3D x = plate.LCS.AxisX, y = plate.LCS.AxisY;
            if (Math.Abs(x.DirectionZ) > 1e-6 || Math.Abs(y.DirectionZ) > 1e-6)
            {
                return Math.PI / 2 - Math.Atan2(y.DirectionZ, x.DirectionZ);
            }
            return -Math.Atan2(y.DirectionX, x.DirectionX);
        }

        /// <summary>
        /// The bolt assembly of the name in the library's tables of the code, with its bolt grade's material
        /// (ConnectionModelHelperLite); null where no table holds it.
        /// </summary>
        public static Tuple<BoltAssemblyData, MaterialData> GetBoltAssemblyDataByName(IUnityContainer container, string boltAssemblyName, CodeType designCode, IMaterialContainerConversionTable conversionTable)
        {
            return ConnectionModelHelperLite.CreateBoltAssemblyFromFastenerData(container, ConnectionModelHelperLite.GetFastenerDataByName(designCode, boltAssemblyName), designCode, conversionTable);
        }
    }
}
