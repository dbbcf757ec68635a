using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    /// <summary>
    /// The connection model's anchoring: the anchor grids on each concrete block, and the plates they bear on it with.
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
    }
}
