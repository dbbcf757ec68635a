namespace SyneLin.MprlModel
{
  /// <summary>
  /// The shapes of the library's cross-sections. The cst..., CssType_... and Steel... names are the same
  /// shapes under the names other files use (a steel bar is the wide flat plate, a steel round the circular
  /// bar); cstAll (and the all-sections filter) stands for any shape.
  /// </summary>
  public enum CssType
  {
    cstAll = 0,
    AllBuildingWithIntl = cstAll,
    I_Profile = 1,
    cstIProfile = I_Profile,
    SteelISection = I_Profile,
    Channel = 2,
    cstChannel = Channel,
    SteelChannel = Channel,
    Angle = 3,
    cstAngle = Angle,
    SteelAngle = Angle,
    CircularHollow = 4,
    cstCircularHollow = CircularHollow,
    SteelCircularHollow = CircularHollow,
    RectangularHollow = 5,
    cstRectangularHollow = RectangularHollow,
    SteelRectangularHollow = RectangularHollow,
    SquareHollow = 6,
    cstSquareHollow = SquareHollow,
    TSection = 7,
    cstTSection = TSection,
    CssType_Composed_T_Section = TSection,
    SteelTISection = TSection,
    WideFlatPlate = 8,
    cstWideFlatPlate = WideFlatPlate,
    CssType_Wide_Flat_Plate = WideFlatPlate,
    SteelBar = WideFlatPlate,
    CircularBar = 9,
    cstCircularBar = CircularBar,
    SteelRound = CircularBar,
    I = I_Profile,
    CHS = CircularHollow,
    RHS = RectangularHollow,
    SHS = SquareHollow,
    T = TSection,
    FlatPlate = WideFlatPlate,
    Bar = CircularBar,
  }
}
