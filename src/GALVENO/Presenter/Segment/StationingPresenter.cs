/*
 * Lets the stationing draw strategy walk a stationing dimension line's entries by index, reading
 * each entry's segment and length.
 */
using CI.GADrawingEntities;
using CI.Geometry3D;
using CI.GraphicModel.Strategy.SegmentStrategy;

namespace GALVENO.Presenter.Segment
{
    public class StationingPresenter : DimensionPresenterBase, IStationingDrawStrategyData
    {
        public StationingPresenter(StationingDimensionLine stationingDimension)
            : base(stationingDimension)
        {
        }

        public int StationingCount
        {
            get { return (DimensionLine as StationingDimensionLine).StationingDimensionData.Count; }
        }

        /// <summary>
        /// The length comes back through the ref parameter and the segment as the return value;
        /// index is expected within 0 to StationingCount minus 1.
        /// </summary>
        public ISegment3D GetStationingSegmentData(int index, ref double length)
        {
            length = (DimensionLine as StationingDimensionLine).StationingDimensionData[index].Length;
            return (DimensionLine as StationingDimensionLine).StationingDimensionData[index].StationingSegment;
        }
    }
}
