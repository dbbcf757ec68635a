using CI.DataModel;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A component of a cross-section: its geometry and material.
  /// </summary>
  public class CssComponent : ModelItem, ICssComponent
  {
    public CssComponent()
    {
    }

    public CssComponent(IRegion2D geometry, IMaterial material)
    {
      Geometry = geometry;
      Material = material;
    }

    public IRegion2D Geometry { get; set; }

    public IMaterial Material { get; set; }
  }
}
