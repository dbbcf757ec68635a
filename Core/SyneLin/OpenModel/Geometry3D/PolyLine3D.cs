using System.Collections.Generic;

namespace SyneLin.OpenModel.Geometry3D
{
  /// <summary>
  /// A polyline of the open model: its segments, by reference.
  /// </summary>
  public class PolyLine3D : OpenElementId
  {
    public int Id { get; set; }

    public List<ReferenceElement> Segments { get; set; } = new List<ReferenceElement>();
  }
}
