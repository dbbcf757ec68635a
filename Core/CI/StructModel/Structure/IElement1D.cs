using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// One straight piece of a member, with its cross-sections at both ends.
  /// </summary>
  public interface IElement1D : IModelItem
  {
    ISegment3D LineSegment { get; set; }

    ICrossSection CrossSectionBegin { get; set; }

    ICrossSection CrossSectionEnd { get; set; }
  }
}
