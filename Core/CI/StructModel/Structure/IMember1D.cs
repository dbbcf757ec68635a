using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A member made of 1D elements that follow each other; its geometry is the polyline through
  /// their segments.
  /// </summary>
  public interface IMember1D : IModelItem
  {
    IList<IElement1D> Elements1D { get; set; }

    IPolyLine3D Geometry { get; set; }

    /// <summary>The member's cross-section (that of its spans' gaps where it is tapered).</summary>
    ICrossSection CrossSection { get; set; }

    /// <summary>The point of differing cross-sections that stays on the member's line.</summary>
    Alignment Alignment { get; set; }

    /// <summary>
    /// The member's local system at a relative position along it (0 its start, 1 its end).
    /// </summary>
    IMatrix44 GetLcsOnPosition(double relativePosition);

    IHingeElement1D HingeBegin { get; set; }

    IHingeElement1D HingeEnd { get; set; }

    void SetName(string name);

    void SetItemName(string name);

    /// <summary>
    /// Builds the geometry again from the elements' segments, in their order.
    /// </summary>
    void Recomputation(IGeomItemFactory3D factory);

    /// <summary>
    /// Joins the elements end to start, then builds the geometry again from them.
    /// </summary>
    void FullCorrection1D(IGeomItemFactory3D factory);
  }
}
