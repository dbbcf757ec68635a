using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate's outline to which polylines are added: each one's segments go on at its end.
  /// </summary>
  public class PlateBorder
  {
    private readonly IPlate plate;

    public PlateBorder(IPlate plate)
    {
      this.plate = plate;
    }

    public void Add(IPolyLine3D polyline)
    {
      foreach (ISegment3D segment in polyline.Segments)
      {
        plate.Region.Outline.Add(segment);
      }
    }
  }
}
