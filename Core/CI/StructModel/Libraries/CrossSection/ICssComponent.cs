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
  }
}
