using CI.Geometry3D;

namespace CI.GADrawingEntities
{
  /// <summary>
  /// A dimension line aligned with the segment it measures.
  /// </summary>
  public class AlignedDimensionLine : DimensionLineBase
  {
    public ISegment3D DimensionGeometry { get; set; }
  }
}
