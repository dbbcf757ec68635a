namespace SyneLin.MprlModel
{
  /// <summary>
  /// The shapes of the library's cross-sections. The cst... and CssType_... names are the same shapes
  /// under the names other files use; cstAll (and the all-sections filter) stands for any shape.
  /// </summary>
  public enum CssType
  {
    cstAll = 0,
    AllBuildingWithIntl = cstAll,
    I_Profile = 1,
    cstIProfile = I_Profile,
    Channel = 2,
    cstChannel = Channel,
    Angle = 3,
    cstAngle = Angle,
    CircularHollow = 4,
    cstCircularHollow = CircularHollow,
    RectangularHollow = 5,
    cstRectangularHollow = RectangularHollow,
    SquareHollow = 6,
    cstSquareHollow = SquareHollow,
    TSection = 7,
    cstTSection = TSection,
    CssType_Composed_T_Section = TSection,
    WideFlatPlate = 8,
    cstWideFlatPlate = WideFlatPlate,
    CssType_Wide_Flat_Plate = WideFlatPlate,
    CircularBar = 9,
    cstCircularBar = CircularBar,
  }
}
