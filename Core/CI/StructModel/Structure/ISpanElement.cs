using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A piece of a member as it is analysed and drawn: an element of the member, or a part of a
  /// tapered member's span, with its cross-sections at both ends and its eccentricities.
  /// </summary>
  public interface ISpanElement
  {
    string Name { get; }

    /// <summary>The span the piece is made from; null for a member element.</summary>
    ISpan Span { get; }

    ISegment3D Segment { get; }

    ICrossSection CrossSection { get; }

    /// <summary>The cross-section at the end; null where the piece keeps its start's.</summary>
    ICrossSection CrossSectionEnd { get; }

    /// <summary>The cross-section at the start.</summary>
    ICrossSection StartCss => CrossSection;

    /// <summary>The cross-section at the end, the start's where the piece keeps it.</summary>
    ICrossSection EndCss => CrossSectionEnd ?? CrossSection;
  }
}
