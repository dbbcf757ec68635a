using System.Collections.Generic;
using CI.Geometry3D;

namespace CI.GADrawingEntities
{
  /// <summary>
  /// A chain of dimensions, one for each segment measured, with its length.
  /// </summary>
  public class StationingDimensionLine : DimensionLineBase
  {
    public IList<StationingDimension> StationingDimensionData { get; } = new List<StationingDimension>();

    public class StationingDimension
    {
      public ISegment3D StationingSegment { get; set; }

      public double Length { get; set; }
    }
  }
}
