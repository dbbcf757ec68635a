namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The kind of a cross-section: not yet known, general (solid or cold-formed; eGeneralCss is the
  /// general section under the name the section builder gives it), a T, and the rolled angle,
  /// channel, tubes and I of a parametric section.
  /// </summary>
  public enum CrossSectionType
  {
    TYPE_UNKNOWN = 0,
    General,
    eGeneralCss = General,
    GeneralCF,
    T,
    eLarc,
    eUarc,
    eCHS,
    eRHS,
    eIarc,
  }
}
