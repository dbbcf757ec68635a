using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A 2D element of the structure (a wall, a slab or a plate).
  /// </summary>
  public class Element2D : ModelItem, IElement2D
  {
    public IRegion3D GeometricRegion { get; set; }

    public IList<IPolyLine3D> InnerLines { get; set; } = new List<IPolyLine3D>();

    public IMaterial Material { get; set; }

    public double Thickness { get; set; }
  }
}
