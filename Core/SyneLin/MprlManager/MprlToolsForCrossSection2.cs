using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;

namespace SyneLin.MprlManager
{
  /// <summary>
  /// The structural model's cross-section of a library cross-section: its
  /// dimensions given to the factory, the section named after the element
  /// and its table.
  /// </summary>
  public static class MprlToolsForCrossSection2
  {
    /// <summary>
    /// Null for an element that is no cross-section of the kinds the library holds.
    /// </summary>
    public static ICrossSection CreateCrossSection(IMprlElement element, IMaterial material, CssFactory cssFactory, bool mirrorY, bool mirrorZ)
    {
      ICrossSection css = element switch
      {
        CssIProfile i => cssFactory.CreateCssIarc(i.B, i.D, i.tw, i.tf, i.rw, i.tapperF, i.r1, material),
        CssChannel { Dimension: CssDimensionChannel u } => cssFactory.CreateCssSteelChannel(u.B, u.D, u.tw, u.tf, u.rw, u.r1, u.tapperF, mirrorZ, material),
        CssAngle { Dimension: CssDimensionAngle l } => cssFactory.CreateCssSteelAngle(l.B, l.D, l.t, l.rw, l.r2, mirrorY, mirrorZ, material),
        CssCircularHollow { Dimension: CssDimensionCircularHollow c } => cssFactory.CreateCssSteelCircularHollow(c.D / 2, c.t, material),
        CssRectangularHollow { Dimension: CssDimensionRectangularHollow r } => cssFactory.CreateCssSteelRectangularHollow(r.D, r.B, r.t, r.r1, r.r2, 0, material),
        CssSquareHollow { Dimension: CssDimensionSquareHollow q } => cssFactory.CreateCssSteelRectangularHollow(q.D, q.B, q.t, q.r1, q.r2, q.d, material),
        CssCircularBar { Dimension: CssDimensionCircularBar b } => cssFactory.CreateShapeO(b.D, material),
        CssWideFlatPlate { Dimension: CssWideFlatPlateDimension p } => cssFactory.CreateRectangle(p.B, p.D, material),
        CssTSection t => cssFactory.CreateCssTarc(t.B, t.D, t.tw, t.tf, t.rw, 0, 0, 0, 0, mirrorY, material),
        _ => null,
      };
      if (css != null)
      {
        css.Name = element.Name;
        css.MPRLName = element.Name;
        css.MprlTableID = element.DatabaseTableUniqueId;
      }

      return css;
    }
  }
}
