namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The kind of a cross-section: not yet known, general (solid or cold-formed; eGeneralCss is the
  /// general section under the name the section builder gives it), a T, and the rolled angle,
  /// channel, tubes and I of a parametric section (RolledI, RolledCHS and RolledRHS are their names
  /// as the tapered member validation takes them), the welded I's, the cold-formed and box sections (SHSCold a cold-formed square hollow section), and the circular hollow sections of a steel shape or of components.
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
    RolledI2,
    Iw,
    Iwn,
    GeneralSteel,
    Composite,
    CFAngle,
    CFChannel,
    CFZ,
    CFSigma,
    CFOmega,
    BoxFl,
    BoxWeb,
    BoxDelta,
    BoxTriangle,
    Rect,
    Tube,
    I_Symmetric,
    I,
    LI_Symmetric,
    LI_U,
    RI_UniformThicknessPlateStiffeners,
    Channel_UshapeThickness_Symmetric,
    Channel_UShape_Symmetric_TopFlanges,
    PI_AsymetricVariableSame_TopFlanges,
    PI_AsymetricVariable_TopFlanges,
    CSCircle,
    CSCircleCorrodedByRatio,
    RolledI = eIarc,
    RolledCHS = eCHS,
    RolledRHS = eRHS,
    ColdFormedPZK,
    SHSCold,
    CssSteelCircularHollow,
    CssComponentCircularHollow,
  }
}
