using CI.DataModel;
using CI.StructModel.Libraries.Material;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// A part of a cross-section made of one material.
  /// </summary>
  public interface ICssComponent : IModelItem
  {
    IMaterial Material { get; set; }

    /// <summary>The component's shape; a component given by its material alone has none.</summary>
    CI.Geometry2D.IRegion2D Geometry => null;
  }
}
