/*
 * Maps a CssType to a new instance of the matching cross-section class, then names it "---". Nine
 * types are handled. Any other value leaves the result null and skips the naming, so callers must
 * check for null.
 */
using CI.DataModel;
using SyneLin.MprlModel.CrossSections.Characteristics;

namespace SyneLin.MprlModel.CrossSections
{
  public static class MprlCrossSectionFactory
  {
    public static IMprlElement CreateMprlElement(CssType shapeType)
    {
      IMprlElement css = null;
      switch (shapeType)
      {
        case CssType.I_Profile:
          css = new CssIProfile();
          
          break;

        case CssType.Channel:
          
            css = new CssChannel();
          
          break;

        case CssType.Angle:
          
            css = new CssAngle();
         
          break;

        case CssType.CircularHollow:
          
            css = new CssCircularHollow();
         
          break;

        case CssType.RectangularHollow:
          
            css = new CssRectangularHollow();
         
          break;

        case CssType.SquareHollow:
          
            css = new CssSquareHollow();
          
          break;

        case CssType.TSection:
          
            css = new CssTSection();
         
          break;

        case CssType.WideFlatPlate:
            css = new CssWideFlatPlate();
          break;

        case CssType.CircularBar:
          
            css = new CssCircularBar();
          
          break;

        // Unlisted types fall through with css still null.
        default:

          break;
      }

      // For example, CssType.Angle reaches this point with a new CssAngle, which leaves named
      // "---".
      if (css != null)
        css.Name = "---";

      return css;
    }
  }
}
