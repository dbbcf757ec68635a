using System.Linq;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// What the tools ask of a member, its elements and spans.
  /// </summary>
  public static class Member1DExtension
  {
    /// <summary>
    /// Elements no longer than this (m) are short: stubs at a member's joint or support.
    /// </summary>
    public const double ShortElementLength = 0.001;

    public static bool IsMemberTapered(this IMember1D member)
    {
      return member.MemberTapered()?.IsTapered ?? false;
    }

    /// <summary>The member's spans; null for a member that has none.</summary>
    public static IMemberTapered MemberTapered(this IMember1D member)
    {
      return member as IMemberTapered;
    }

    /// <summary>The element of the member whose segment it is; null for none.</summary>
    public static IElement1D GetElement1D(this IMember1D member, ISegment3D segment)
    {
      return member.Elements1D.FirstOrDefault(e => e.LineSegment == segment);
    }

    public static bool ShortElement(this IElement1D element)
    {
      return GeomOperation.GetLength(element.LineSegment) <= ShortElementLength;
    }

    public static ICrossSection GetStartCs(this ISpan span)
    {
      return span.CrossSection;
    }

    /// <summary>The cross-section at the span's end: the start's where the span keeps it.</summary>
    public static ICrossSection GetEndCs(this ISpan span)
    {
      return span.CrossSectionEnd ?? span.CrossSection;
    }
  }
}
