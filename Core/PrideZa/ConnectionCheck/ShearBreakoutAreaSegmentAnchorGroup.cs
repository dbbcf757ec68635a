using System.Collections.Generic;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck
{
    /// <summary>
    /// The anchors nearest to a concrete edge that break out one shear cone together, with the
    /// cone's projected area on the block's side face (Ac,V).
    /// </summary>
    public class ShearBreakoutAreaSegmentAnchorGroup
    {
        public ShearBreakoutAreaSegmentAnchorGroup(AnchorBatch gridGeometry)
        {
            GridGeometry = gridGeometry;
        }

        /// <summary>All anchors of the grid, whose shear the cone takes.</summary>
        public AnchorBatch GridGeometry { get; }

        /// <summary>The anchors nearest to the edge.</summary>
        public IList<ShearBreakoutAreaItem> Items { get; } = new List<ShearBreakoutAreaItem>();

        public double AvcArea { get; set; }
    }
}
