using CI.Common.CheckMember;
using CI.StructModel.Libraries.CrossSection;
using GALVENO.Services.NonConformity;

namespace CI.Common.Services.NonConformity
{
  /// <summary>
  /// The non-conformities of a design member that is tapered: each names the member, and the
  /// span, the two spans meeting or the cross-section it is found on (spans by their index).
  /// </summary>
  public static class TaperedMemberIssues
  {
    public static INonConformityIssue CreateMemberCrossSectionNonConformityIssue(this IDesignMember designMember, ICrossSection crossSection)
    {
      return Issue(designMember, $"/CrossSection[@Id={crossSection.Id}]", $"The cross-section {crossSection.Name} ({crossSection.CrossSectionType}) cannot be tapered.");
    }

    public static INonConformityIssue CreateTaperedMemberMaterialTypeIssue(this IDesignMember designMember)
    {
      return Issue(designMember, string.Empty, "The spans' materials are not of the member's kind.");
    }

    public static INonConformityIssue CreateTaperedSpanMaterialIssue(this IDesignMember designMember, int spanIndex)
    {
      return Issue(designMember, $"/Span[{spanIndex}]", $"Span {spanIndex + 1}: the materials at its start and end differ.");
    }

    public static INonConformityIssue CreateTaperedSpanCrossSectionTypeIssue(this IDesignMember designMember, int spanIndex)
    {
      return Issue(designMember, $"/Span[{spanIndex}]", $"Span {spanIndex + 1}: the cross-sections at its start and end are of different kinds.");
    }

    public static INonConformityIssue CreateTaperedSpanPlateThicknessIssue(this IDesignMember designMember, int spanIndex)
    {
      return Issue(designMember, $"/Span[{spanIndex}]", $"Span {spanIndex + 1}: the plate thicknesses at its start and end differ.");
    }

    public static INonConformityIssue CreateTaperedSpanInterfaceFormCodeIssue(this IDesignMember designMember, int span1Index, int span2Index)
    {
      return Issue(designMember, $"/Span[{span1Index}]/Span[{span2Index}]", $"Spans {span1Index + 1} and {span2Index + 1} meet with cross-sections of different kinds.");
    }

    public static INonConformityIssue CreateTaperedSpanInterfaceHeightIssue(this IDesignMember designMember, int span1Index, int span2Index)
    {
      return Issue(designMember, $"/Span[{span1Index}]/Span[{span2Index}]", $"Spans {span1Index + 1} and {span2Index + 1} meet with cross-sections of different heights.");
    }

    public static INonConformityIssue CreateTaperedSpanInterfacePositionIssue(this IDesignMember designMember, int span1Index, int span2Index)
    {
      return Issue(designMember, $"/Span[{span1Index}]/Span[{span2Index}]", $"Spans {span1Index + 1} and {span2Index + 1} overlap.");
    }

    private static INonConformityIssue Issue(IDesignMember designMember, string path, string message)
    {
      return new ElementNonConformityIssue($"DesignMember[@Id={designMember.Id}]{path}", $"{designMember.Name}: {message}");
    }
  }
}
