/*
 * Exposes an aligned dimension line's measured segment to the aligned-dimension draw strategy,
 * reusing the shared dimension presenter for everything else.
 */
using CI.GADrawingEntities;
using CI.Geometry3D;
using CI.GraphicModel.Strategy.SegmentStrategy;

namespace GALVENO.Presenter.Segment
{
    public class AlignedDimensionPresenter : DimensionPresenterBase, IAlignedDimensionDrawStrategyData
    {
        public AlignedDimensionPresenter(AlignedDimensionLine alignedDimensionLine)
            : base(alignedDimensionLine)
        {
        }

        public ISegment3D DimensionGeometry
        {
            // If DataElement was later set to a different kind of dimension line, this cast yields
            // null and the property access throws.
            get { return (DimensionLine as AlignedDimensionLine).DimensionGeometry; }
        }
    }
}
