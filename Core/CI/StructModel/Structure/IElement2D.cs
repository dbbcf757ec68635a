using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A 2D element of the structure (a wall, a slab or a plate): its region, the lines inside it, its
  /// material and thickness.
  /// </summary>
  public interface IElement2D : IModelItem
  {
    IRegion3D GeometricRegion { get; set; }

    IList<IPolyLine3D> InnerLines { get; set; }

    IMaterial Material { get; set; }

    double Thickness { get; set; }
  }
}
