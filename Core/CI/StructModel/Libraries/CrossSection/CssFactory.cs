using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using CI.StructModel.Libraries.CrossSection.ThinWall;
using CI.StructModel.Libraries.CrossSection.Weld;
using CI.StructModel.Libraries.Material;
using SyneLin.MPRL;
using SyneLin.MprlModel;

namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// Creates the cross-sections of the structural model from their dimensions (metres) or from the
  /// library: each section gets its components'
  /// shapes, placed as the section stands, so that its section values are computed from them. A
  /// section created is added to the storage given (none: it is kept by no model).
  /// </summary>
  public class CssFactory : ICssFactory
  {
    private readonly IContainerStorage storage;
    private readonly IMprlManager mprlManager;

    public CssFactory(IContainerStorage storage, IMprlManager mprlManager)
    {
      this.storage = storage;
      this.mprlManager = mprlManager;
    }

    #region Rolled

    public ICrossSection CreateCssSteelAngle(double width, double height, double thickness, double innerRadius, double edgeRadius, bool mirrorY, bool mirrorZ, IMaterial material) =>
      Single(CrossSectionType.eLarc, FabricationType.Hot, material, Angle(width, height, thickness, innerRadius, edgeRadius, mirrorY, mirrorZ));

    public ICrossSection CreateCssSteelChannel(double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double edgeRadius, double flangeTaper, bool mirrorZ, IMaterial material) =>
      Single(CrossSectionType.eUarc, FabricationType.Hot, material, Channel(width, height, webThickness, flangeThickness, webFlangeRadius, edgeRadius, flangeTaper, mirrorZ));

    /// <param name="radius">The outer radius.</param>
    public ICrossSection CreateCssSteelCircularHollow(double radius, double thickness, IMaterial material) =>
      Single(CrossSectionType.eCHS, FabricationType.Hot, material, new CssSteelCircularHollow { Radius = radius, Thickness = thickness });

    public ICrossSection CreateCssSteelRectangularHollow(double height, double width, double thickness, double innerRadius, double outerRadius, double webBucklingDepth, IMaterial material) =>
      Single(CrossSectionType.eRHS, FabricationType.Hot, material, new CssSteelRectangularHollow { Depth = height, Width = width, Thickness = thickness, InnerRadius = innerRadius, OuterRadius = outerRadius, WebBucklingDepth = webBucklingDepth });

    public ICrossSection CreateCssIarc(double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double flangeTaper, double edgeRadius, IMaterial material) =>
      Single(CrossSectionType.eIarc, FabricationType.Hot, material, I(width, height, webThickness, flangeThickness, webFlangeRadius, flangeTaper, edgeRadius));

    /// <summary>
    /// A rolled T; the web's tip radius and taper are kept out of its outline.
    /// </summary>
    public ICrossSection CreateCssTarc(double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double edgeRadius, double webEdgeRadius, double flangeTaper, double webTaper, bool mirrorY, IMaterial material) =>
      Single(CrossSectionType.T, FabricationType.Hot, material, new CssSteelShapeTrec { Width = width, Height = height, Tw = webThickness, Tf = flangeThickness, R = webFlangeRadius, R1 = edgeRadius, Tapperf = flangeTaper, MirrorY = mirrorY });

    public ICrossSection CreateRectangle(double width, double height, IMaterial material) =>
      Single(CrossSectionType.TYPE_UNKNOWN, FabricationType.General, material, new Rectangle2D { Width = width, Height = height });

    public ICrossSection CreateTimberRectangle(double width, double height, IMaterial material) => CreateRectangle(width, height, material);

    public ICrossSection CreateShapeO(double diameter, IMaterial material) =>
      Single(CrossSectionType.TYPE_UNKNOWN, FabricationType.General, material, new ShapeO { Diameter = diameter });

    /// <summary>
    /// A section of the components given.
    /// </summary>
    public ICrossSection CreateCrossSectionFromCssComponents(List<ICssComponent> components)
    {
      var css = new CrossSection();
      foreach (var component in components)
      {
        css.Components.Items.Add(component);
      }

      return Register(css);
    }

    #endregion

    #region Pairs, boxes and the T cut

    /// <summary>
    /// Two I side by side, the distance clear between their flange tips.
    /// </summary>
    public ICrossSection Create2ISection(IMaterial material, double width, double height, double webThickness, double flangeThickness, double flangeTaper, double webFlangeRadius, double edgeRadius, double distance) =>
      Pair(new CrossSection2I(), () => I(width, height, webThickness, flangeThickness, webFlangeRadius, flangeTaper, edgeRadius), width, distance, false, false, material);

    public ICrossSection Create2ISection(IMaterial material, string elementName, double distance, Guid tableId)
    {
      var i = (CssSteelShapeIrec)LibraryShape(elementName, tableId, CssType.SteelISection, false, false);
      return Named(Create2ISection(material, i.Width, i.Height, i.WebThickness, i.FlangeThickness, i.TapperF, i.Arc, i.R1, distance), elementName, tableId);
    }

    /// <summary>
    /// Two channels toe to toe, the distance clear between their toes.
    /// </summary>
    public ICrossSection Create2UcSection(IMaterial material, double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double edgeRadius, double flangeTaper, double distance) =>
      Pair(new CrossSection2Uc(), () => Channel(width, height, webThickness, flangeThickness, webFlangeRadius, edgeRadius, flangeTaper, false), width, distance, false, true, material);

    public ICrossSection Create2UcSection(IMaterial material, string elementName, double distance, Guid tableId)
    {
      var u = (CssSteelChannel)LibraryShape(elementName, tableId, CssType.SteelChannel, false, false);
      return Named(Create2UcSection(material, u.Width, u.Depth, u.Tw, u.Tf, u.Rw, u.Rf, u.FlangeTaper, distance), elementName, tableId);
    }

    /// <summary>
    /// Two channels back to back, the distance clear between their webs.
    /// </summary>
    public ICrossSection Create2UoSection(IMaterial material, double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double edgeRadius, double flangeTaper, double distance) =>
      Pair(new CrossSection2Uo(), () => Channel(width, height, webThickness, flangeThickness, webFlangeRadius, edgeRadius, flangeTaper, false), width, distance, true, false, material);

    public ICrossSection Create2UoSection(IMaterial material, string elementName, double distance, Guid tableId)
    {
      var u = (CssSteelChannel)LibraryShape(elementName, tableId, CssType.SteelChannel, false, false);
      return Named(Create2UoSection(material, u.Width, u.Depth, u.Tw, u.Tf, u.Rw, u.Rf, u.FlangeTaper, distance), elementName, tableId);
    }

    /// <summary>
    /// Two angles back to back forming a T (their horizontal legs at the top), the distance clear
    /// between their vertical legs; the shorter leg stands up with shortLegUp.
    /// </summary>
    public ICrossSection Create2LtSection(IMaterial material, double width, double height, double thickness, double innerRadius, double edgeRadius, double distance, bool shortLegUp, bool mirrorY)
    {
      return AnglePair(new CrossSection2Lt { ShortLegUp = shortLegUp, MirrorY = mirrorY }, width, height, thickness, innerRadius, edgeRadius, distance, shortLegUp, !mirrorY, false, material);
    }

    public ICrossSection Create2LtSection(IMaterial material, string elementName, double distance, bool shortLegUp, bool mirrorY, Guid tableId)
    {
      var l = (CssSteelAngle)LibraryShape(elementName, tableId, CssType.SteelAngle, false, false);
      return Named(Create2LtSection(material, l.Width, l.Depth, l.Thickness, l.Rw, l.ToeRadius, distance, shortLegUp, mirrorY), elementName, tableId);
    }

    /// <summary>
    /// Two angles forming a U: their horizontal legs at the bottom turned towards each other, the
    /// distance clear between their toes.
    /// </summary>
    public ICrossSection Create2LuSection(IMaterial material, double width, double height, double thickness, double innerRadius, double edgeRadius, double distance, bool shortLegUp, bool mirrorY) =>
      AnglePair(new CrossSection2Lu { ShortLegUp = shortLegUp, MirrorY = mirrorY }, width, height, thickness, innerRadius, edgeRadius, distance, shortLegUp, mirrorY, true, material);

    public ICrossSection Create2LuSection(IMaterial material, string elementName, double distance, bool shortLegUp, bool mirrorY, Guid tableId)
    {
      var l = (CssSteelAngle)LibraryShape(elementName, tableId, CssType.SteelAngle, false, false);
      return Named(Create2LuSection(material, l.Width, l.Depth, l.Thickness, l.Rw, l.ToeRadius, distance, shortLegUp, mirrorY), elementName, tableId);
    }

    /// <summary>
    /// A T of the height cut from the rolled I; the section keeps the I it is cut from.
    /// </summary>
    public ICrossSection CreateTISection(IMaterial material, double width, double height, double heightT, double webThickness, double flangeThickness, double flangeTaper, double webFlangeRadius, double edgeRadius, bool mirrorY)
    {
      var css = new CrossSectionTI
      {
        Fabrication = FabricationType.Hot,
        CrossSection = CreateCssIarc(width, height, webThickness, flangeThickness, webFlangeRadius, flangeTaper, edgeRadius, material),
      };
      css.Components.Items.Add(new CssComponent(new CssSteelShapeTrec { Width = width, Height = heightT, Tf = flangeThickness, Tw = webThickness, Tapperf = flangeTaper, R = webFlangeRadius, R1 = edgeRadius, MirrorY = mirrorY }, material));
      return Register(css);
    }

    public ICrossSection CreateTISection(IMaterial material, string elementName, double heightT, bool mirrorY)
    {
      var i = (CssSteelShapeIrec)LibraryShape(elementName, Guid.Empty, CssType.SteelISection, false, false);
      var css = (CrossSectionTI)CreateTISection(material, i.Width, i.Height, heightT, i.WebThickness, i.FlangeThickness, i.TapperF, i.Arc, i.R1, mirrorY);
      css.CrossSection.MPRLName = elementName;
      return css;
    }

    /// <summary>
    /// Two I flange tip to flange tip.
    /// </summary>
    public ICrossSection CreateBox2I(double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double flangeTaper, double edgeRadius, IMaterial material) =>
      Boxed(new CrossSectionBox2I(), () => I(width, height, webThickness, flangeThickness, webFlangeRadius, flangeTaper, edgeRadius), material, (r, i) => r.OffsetY = (i == 0 ? -1 : 1) * width / 2, 2);

    /// <summary>
    /// Two channels toe to toe.
    /// </summary>
    public ICrossSection CreateBox2U(double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double edgeRadius, double flangeTaper, IMaterial material) =>
      Boxed(new CrossSectionBox2U(), () => Channel(width, height, webThickness, flangeThickness, webFlangeRadius, edgeRadius, flangeTaper, false), material, (r, i) =>
      {
        ((CssSteelChannel)r).MirrorZ = i == 1;
        r.OffsetY = (i == 0 ? -1 : 1) * width / 2;
      }, 2);

    /// <summary>
    /// Two angles toe to toe, their corners at opposite corners of the box.
    /// </summary>
    public ICrossSection CreateBox2L(IMaterial material, double width, double height, double thickness, double innerRadius, double edgeRadius) =>
      Boxed(new CrossSectionBox2L(), () => Angle(width, height, thickness, innerRadius, edgeRadius, false, false), material, (r, i) =>
      {
        if (i == 1)
        {
          r.Rotation = Math.PI;
          r.OffsetY = width;
          r.OffsetZ = height;
        }
      }, 2);

    /// <summary>
    /// Four angles, one at each corner of the box their legs make, toe to toe (the box twice the
    /// legs' length wide and high).
    /// </summary>
    public ICrossSection CreateBox4L(IMaterial material, double width, double height, double thickness, double innerRadius, double edgeRadius) =>
      Boxed(new CrossSectionBox4L(), () => Angle(width, height, thickness, innerRadius, edgeRadius, false, false), material, (r, i) =>
      {
        var angle = (CssSteelAngle)r;
        angle.MirrorZ = i == 1 || i == 2;
        angle.MirrorY = i >= 2;
        angle.OffsetY = angle.MirrorZ ? width : -width;
        angle.OffsetZ = angle.MirrorY ? height : -height;
      }, 4);

    #endregion

    #region Welded

    /// <summary>
    /// Components: top flange, bottom flange, web; the welds join the flanges to the web.
    /// </summary>
    public ICrossSection CreateWeldedI(IMaterial material, double flangeWidth, double flangeThickness, double webHeight, double webThickness, CssWeld topWeld, CssWeld bottomWeld) =>
      CreateWeldedIAsym(material, flangeWidth, flangeThickness, flangeWidth, flangeThickness, webHeight, webThickness, topWeld, bottomWeld, new CrossSectionWeldedI { FlangeWidth = flangeWidth, FlangeThickness = flangeThickness, WebHeight = webHeight, WebThickness = webThickness });

    public ICrossSection CreateWeldedIAsym(IMaterial material, double topFlangeWidth, double topFlangeThickness, double bottomFlangeWidth, double bottomFlangeThickness, double webHeight, double webThickness, CssWeld topWeld, CssWeld bottomWeld) =>
      CreateWeldedIAsym(material, topFlangeWidth, topFlangeThickness, bottomFlangeWidth, bottomFlangeThickness, webHeight, webThickness, topWeld, bottomWeld,
        new CrossSectionWeldedIAsym { UpperFlangeWidth = topFlangeWidth, UpperFlangeThickness = topFlangeThickness, BottomFlangeWidth = bottomFlangeWidth, BottomFlangeThickness = bottomFlangeThickness, WebHeight = webHeight, WebThickness = webThickness });

    /// <summary>
    /// Components: flange, web; the weld joins them.
    /// </summary>
    public ICrossSection CreateWeldedT(IMaterial material, double flangeWidth, double flangeThickness, double webHeight, double webThickness, bool mirrorY, CssWeld weld)
    {
      double s = mirrorY ? -1 : 1;
      var css = new CrossSectionWeldedT { FlangeWidth = flangeWidth, FlangeThickness = flangeThickness, WebHeight = webHeight, WebThickness = webThickness, MirrorY = mirrorY, Fabrication = FabricationType.Welded };
      var flange = Plate(css, material, flangeWidth, flangeThickness, 0, s * (webHeight + flangeThickness / 2));
      var web = Plate(css, material, webThickness, webHeight, 0, s * webHeight / 2);
      AddWeld(css, weld, flange, web);
      return Register(css);
    }

    /// <summary>
    /// Components: top flange, bottom flange, left web, right web; the flanges lie on the webs,
    /// which stand webDistance apart (clear).
    /// </summary>
    public ICrossSection CreateBoxFl(IMaterial material, double topFlangeWidth, double topFlangeThickness, double bottomFlangeWidth, double bottomFlangeThickness, double webHeight, double webThickness, double webDistance)
    {
      var css = new CrossSectionBoxFl { UpperFlangeWidth = topFlangeWidth, UpperFlangeThickness = topFlangeThickness, BottomFlangeWidth = bottomFlangeWidth, BottomFlangeThickness = bottomFlangeThickness, WebHeight = webHeight, WebThickness = webThickness, WebDistance = webDistance, Fabrication = FabricationType.Welded };
      Plate(css, material, topFlangeWidth, topFlangeThickness, 0, webHeight / 2 + topFlangeThickness / 2);
      Plate(css, material, bottomFlangeWidth, bottomFlangeThickness, 0, -webHeight / 2 - bottomFlangeThickness / 2);
      double y = (webDistance + webThickness) / 2;
      Plate(css, material, webThickness, webHeight, -y, 0);
      Plate(css, material, webThickness, webHeight, y, 0);
      return Register(css);
    }

    /// <summary>
    /// Components: top flange, bottom flange, left web, right web; the flanges (flangeDistance
    /// apart, clear) lie between the webs, which are webHeight high from the bottom flange's
    /// underside, mirrored about the y axis by mirrorY.
    /// </summary>
    public ICrossSection CreateBoxWeb(IMaterial material, double topFlangeWidth, double topFlangeThickness, double bottomFlangeWidth, double bottomFlangeThickness, double webHeight, double webThickness, double flangeDistance, bool mirrorY)
    {
      double s = mirrorY ? -1 : 1;
      var css = new CrossSectionBoxWeb { UpperFlangeWidth = topFlangeWidth, UpperFlangeThickness = topFlangeThickness, BottomFlangeWidth = bottomFlangeWidth, BottomFlangeThickness = bottomFlangeThickness, WebThickness = webThickness, FlangeDistance = flangeDistance, Fabrication = FabricationType.Welded };
      Plate(css, material, topFlangeWidth, topFlangeThickness, 0, s * (bottomFlangeThickness + flangeDistance + topFlangeThickness / 2));
      Plate(css, material, bottomFlangeWidth, bottomFlangeThickness, 0, s * bottomFlangeThickness / 2);
      double y = (Math.Max(topFlangeWidth, bottomFlangeWidth) + webThickness) / 2;
      Plate(css, material, webThickness, webHeight, -y, s * webHeight / 2);
      Plate(css, material, webThickness, webHeight, y, s * webHeight / 2);
      return Register(css);
    }

    /// <summary>
    /// Components: top flange, bottom flange, left web, right web; the webs (webDistance apart,
    /// clear) stand between the flanges, reaching overlap into them, set to the flanges' middle,
    /// left or right by the alignment; mirrored about the y axis by mirrorY.
    /// </summary>
    public ICrossSection CreateBoxDelta(IMaterial material, double topFlangeWidth, double topFlangeThickness, double bottomFlangeWidth, double bottomFlangeThickness, double webHeight, double webThickness, double webDistance, double overlap, CssAlignment alignment, bool mirrorY)
    {
      double s = mirrorY ? -1 : 1;
      var css = new CrossSectionBoxDelta
      {
        UpperFlangeWidth = topFlangeWidth, UpperFlangeThickness = topFlangeThickness, BottomFlangeWidth = bottomFlangeWidth, BottomFlangeThickness = bottomFlangeThickness,
        Height = webHeight + topFlangeThickness + bottomFlangeThickness, WebThickness = webThickness, WebDistance = webDistance, Overlap = overlap, WebAlignment = alignment, MirrorY = mirrorY, Fabrication = FabricationType.Welded,
      };
      Plate(css, material, topFlangeWidth, topFlangeThickness, 0, s * (webHeight / 2 + topFlangeThickness / 2));
      Plate(css, material, bottomFlangeWidth, bottomFlangeThickness, 0, -s * (webHeight / 2 + bottomFlangeThickness / 2));
      double room = (Math.Min(topFlangeWidth, bottomFlangeWidth) - webDistance - 2 * webThickness) / 2;
      double shift = alignment == CssAlignment.Left ? -room : alignment == CssAlignment.Right ? room : 0;
      double y = (webDistance + webThickness) / 2;
      Plate(css, material, webThickness, webHeight + 2 * overlap, shift - y, 0);
      Plate(css, material, webThickness, webHeight + 2 * overlap, shift + y, 0);
      return Register(css);
    }

    /// <summary>
    /// Components: the flange (width x flangeThickness) at the top and the two webs going down from
    /// its edges to webDistance apart (between their middles) at the height; mirrored about the y axis
    /// by mirrorY.
    /// </summary>
    public ICrossSection CreateBoxTriangle(IMaterial material, double height, double width, double flangeThickness, double webThickness, double webDistance, bool mirrorY)
    {
      double s = mirrorY ? -1 : 1;
      var css = new CrossSectionBoxTriangle { Height = height, Width = width, FlangeThickness = flangeThickness, WebThickness = webThickness, WebDistance = webDistance, MirrorY = mirrorY, Fabrication = FabricationType.Welded };
      Plate(css, material, width, flangeThickness, 0, s * (height - flangeThickness / 2));
      double run = (width - webThickness - webDistance) / 2, rise = height - flangeThickness;
      double length = Math.Sqrt(run * run + rise * rise);
      foreach (double side in new[] { -1.0, 1.0 })
      {
        var web = new Rectangle2D { Width = webThickness, Height = length, OffsetY = side * (webDistance + run) / 2, OffsetZ = s * rise / 2, Rotation = -s * side * Math.Atan2(run, rise) };
        css.Components.Items.Add(new CssComponent(web, material));
      }

      return Register(css);
    }

    #endregion

    #region Cold-formed

    public ICrossSection CreateCssCFOmega(double width, double topFlangeWidth, double height, double thickness, double radius, IMaterial material, bool mirrorY) =>
      ColdFormed(new CrossSectionCFOmega { Width = width, UpperFlWidth = topFlangeWidth, Height = height, MirrorY = mirrorY }, thickness, radius, material);

    public ICrossSection CreateCssCFC(double width, double height, double thickness, double radius, double lip, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFC { Width = width, Height = height, Lip = lip, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCFCp(double width, double height, double thickness, double radius, double lip, double lip2, double lip2Angle, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFCp { Width = width, Height = height, Lip = lip, Lip2 = lip2, Lip2Angle = lip2Angle, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCFL(double width, double height, double thickness, double radius, bool mirrorY, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFL { Width = width, Height = height, MirrorY = mirrorY, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCFLgen(double width, double height, double angle, double thickness, double radius, bool mirrorY, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFLgen { Width = width, Height = height, Angle = angle, MirrorY = mirrorY, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCFZ(double width, double height, double thickness, double radius, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFZ { Width = width, Height = height, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCFZed(double width, double height, double thickness, double radius, double lip, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFZed { Width = width, Height = height, Lip = lip, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCFU(double width, double height, double thickness, double radius, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFU { Width = width, Height = height, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCFRegPolygon(double radius, double thickness, double foldRadius, int vertices, IMaterial material) =>
      ColdFormed(new CrossSectionCFRegPolygon { FoldRadius = foldRadius, Vertices = vertices }, thickness, radius, material);

    public ICrossSection CreateCssCFSigma(double width, double height, double thickness, double radius, double edgeWebPartHeight, double midWebHeight, double webFoldDepth, double lip, bool mirrorZ, IMaterial material) =>
      ColdFormed(new CrossSectionCFSigma { Width = width, Height = height, H1 = edgeWebPartHeight, H2 = midWebHeight, B1 = webFoldDepth, Lip = lip, MirrorZ = mirrorZ }, thickness, radius, material);

    public ICrossSection CreateCssCF2Co(double width, double height, double thickness, double radius, double lip, double distance, IMaterial material) =>
      ColdFormed(new CrossSectionCF2Co { Width = width, Height = height, Lip = lip, Distance = distance }, thickness, radius, material);

    public ICrossSection CreateCssCF2Cpo(double width, double height, double thickness, double radius, double lip, double lip2, double lip2Angle, double distance, IMaterial material) =>
      ColdFormed(new CrossSectionCF2Cpo { Width = width, Height = height, Lip = lip, Lip2 = lip2, Lip2Angle = lip2Angle, Distance = distance }, thickness, radius, material);

    public ICrossSection CreateCssCFCirculawHollow(double diameter, double thickness, IMaterial material) =>
      ColdFormed(new CrossSectionCFCHS { Diameter = diameter }, thickness, 0, material);

    public ICrossSection CreateCssCFGeneral(IPolyLine2D centerline, double thickness, double radius, IMaterial material) =>
      ColdFormed(new CrossSectionCFGeneral { Centerline = centerline }, thickness, radius, material);

    #endregion

    #region Concrete

    public ICrossSection CreateShapeS(double h, double bt, double bb, double bw, double tt, double tb, IMaterial material) =>
      Concrete(material, new ShapeS { H = h, Bt = bt, Bb = bb, Bw = bw, Tt = tt, Tb = tb });

    public ICrossSection CreateShapeZ(double h, double bt, double bb, double bw, double tt, double tb, IMaterial material) =>
      Concrete(material, new ShapeZ { H = h, Bt = bt, Bb = bb, Bw = bw, Tt = tt, Tb = tb });

    public ICrossSection CreateShapeI(double h, double bh, double bs, double ts, double th, double tw, IMaterial material) =>
      Concrete(material, new ShapeI { H = h, Bh = bh, Bs = bs, Ts = ts, Th = th, Tw = tw });

    public ICrossSection CreateShapeIBase(double btf, double bbf, double h, double htf, double hbf, double bw, double htfh, double hbfh, IMaterial material) =>
      Concrete(material, new ShapeIBase { Bh = btf, Bs = bbf, H = h, Th = htf, Ts = hbf, Tw = bw, Tfh = htfh, Bfh = hbfh });

    public ICrossSection CreateShapeT(double width, double height, double flangeDepth, double webWidth, IMaterial material) =>
      Concrete(material, new ShapeT { Width = width, Height = height, TopFlangeWidth = flangeDepth, WallWidth = webWidth });

    public ICrossSection CreateShapeTrev(double width, double height, double flangeDepth, double webWidth, IMaterial material) =>
      Concrete(material, new ShapeTrev { Width = width, Height = height, TopFlangeWidth = flangeDepth, WallWidth = webWidth });

    public ICrossSection CreateShapeL(double h, double b, double th, double sh, IMaterial material) =>
      Concrete(material, new ShapeL { H = h, B = b, Th = th, Sh = sh });

    public ICrossSection CreateShapeLref(double h, double b, double th, double sh, IMaterial material) =>
      Concrete(material, new ShapeLl { H = h, B = b, Th = th, Sh = sh });

    public ICrossSection CreateShapeU(double b, double h, double tb, double tl, double tr, IMaterial material) =>
      Concrete(material, new ShapeU { B = b, H = h, Tb = tb, Tl = tl, Tr = tr });

    public ICrossSection CreateShapeOHollow(double d, double t, IMaterial material) =>
      Concrete(material, new ShapeOHollow { Diameter = d, Thickness = t });

    public ICrossSection CreateShapeTrev1(double b, double h, double hf, double bw, double hfh1, IMaterial material) =>
      Concrete(material, new ShapeTrev1 { Width = b, Height = h, TopFlangeWidth = hf, WallWidth = bw, TopFlangeHaunch = hfh1 });

    public ICrossSection CreateShapeTrev2(double b, double h, double hf, double bw, double bwh1, IMaterial material) =>
      Concrete(material, new ShapeTrev2 { Width = b, Height = h, TopFlangeWidth = hf, WallWidth = bw, WallHaunch = bwh1 });

    public ICrossSection CreateBeamShapeRevU(double h, double b, double tl, double tr, double tb, IMaterial material) =>
      Concrete(material, new BeamShapeRevU { H = h, B = b, Tl = tl, Tr = tr, Tb = tb });

    public ICrossSection CreateShapeTT(double b, double h, double hf, double bw, double s, IMaterial material) =>
      Concrete(material, new ShapeTT { Width = b, Height = h, TopFlangeWidth = hf, WallWidth = bw, WallSpace = s });

    public ICrossSection CreateShapeTT1(double b, double h, double hf, double bw, double hfh1, double bwh2, double s, IMaterial material) =>
      Concrete(material, new ShapeTT1 { Width = b, Height = h, TopFlangeWidth = hf, WallWidth = bw, TopFlangeHaunch = hfh1, WallHaunch2 = bwh2, WallSpace = s });

    public ICrossSection CreateShapeT1(double width, double height, double flangeDepth, double webWidth, double hfh1, IMaterial material) =>
      Concrete(material, new ShapeT1 { Width = width, Height = height, TopFlangeWidth = flangeDepth, WallWidth = webWidth, TopFlangeHaunch = hfh1 });

    public ICrossSection CreateShapeT2(double width, double height, double flangeDepth, double webWidth, double bwh1, IMaterial material) =>
      Concrete(material, new ShapeT2 { Width = width, Height = height, TopFlangeWidth = flangeDepth, WallWidth = webWidth, WallHaunch = bwh1 });

    public ICrossSection CreateShapeTChamfer1(double b, double h, double hf, double bw, double hfh2, double bwh1, IMaterial material) =>
      Concrete(material, new ShapeTChamfer1 { Width = b, Height = h, TopFlangeWidth = hf, WallWidth = bw, TopFlangeHaunch2 = hfh2, WallHaunch2 = bwh1 });

    public ICrossSection CreateShapeTChamfer2(double b, double h, double hf, double bw, double hfh2, double bwh1, double bwh2, IMaterial material) =>
      Concrete(material, new ShapeTChamfer2 { Width = b, Height = h, TopFlangeWidth = hf, WallWidth = bw, TopFlangeHaunch2 = hfh2, WallHaunch1 = bwh1, WallHaunch2 = bwh2 });

    public ICrossSection CreateShapeTrapezoid1(double height, double widthTop, double widthBottom, IMaterial material) =>
      Concrete(material, new Trapezoid1 { H = height, Bt = widthTop, Bb = widthBottom });

    public ICrossSection CreateBeamShapeIHaunchChamfer(double bbf, double hbf, double hbfh, double bw, double h, double htfh, double htf, double btf, double bwh, IMaterial material) =>
      Concrete(material, new BeamShapeIHaunchChamfer { Bbf = bbf, Hbf = hbf, Hbfh = hbfh, Bw = bw, H = h, Htfh = htfh, Htf = htf, Btf = btf, Bwh = bwh });

    public ICrossSection CreateBeamShapeIHaunchChamferAssym(double bbf, double hbf, double hbfh, double bw, double bwh, double h, double htfh, double htf, double btfl, double btfr, IMaterial material) =>
      Concrete(material, new BeamShapeIHaunchChamferAssym { Bbf = bbf, Hbf = hbf, Hbfh = hbfh, Bw = bw, Bwh = bwh, H = h, Htfh = htfh, Htf = htf, Btfl = btfl, Btfr = btfr });

    public ICrossSection CreateBeamShapeBox(double bw, double bw2, double bw3, double h, double c, double c2, double htf, double hf, double hf2, double o, IMaterial material) =>
      Concrete(material, new BeamShapeBox { Bw = bw, Bw2 = bw2, Bw3 = bw3, H = h, C = c, C2 = c2, Htf = htf, Hf = hf, Hf2 = hf2, O = o });

    public ICrossSection CreateBeamShapeBox1(double bw, double bw2, double bw3, double h, double c, double c2, double htf, double htf2, double hf, double hf2, double o, IMaterial material) =>
      Concrete(material, new BeamShapeBox1 { Bw = bw, Bw2 = bw2, Bw3 = bw3, H = h, C = c, C2 = c2, Htf = htf, Htf2 = htf2, Hf = hf, Hf2 = hf2, O = o });

    public ICrossSection CreateRectOnTrapezoidSheetNeg(double width, double height, double sheetHeight, double sheetWidthA, double sheetWidthB, double sheetWidthBTot, IMaterial material) =>
      Concrete(material, new RectOnTrapezoidSheetNeg { Width = width, Height = height, SheetHeight = sheetHeight, SheetWidthA = sheetWidthA, SheetWidthB = sheetWidthB, SheetWidthBTot = sheetWidthBTot });

    public ICrossSection CreateRectOnTrapezoidSheet(double width, double height, double sheetHeight, double sheetWidthA, double sheetWidthB, double sheetWidthBTot, IMaterial material) =>
      Concrete(material, new RectOnTrapezoidSheet { Width = width, Height = height, SheetHeight = sheetHeight, SheetWidthA = sheetWidthA, SheetWidthB = sheetWidthB, SheetWidthBTot = sheetWidthBTot });

    public ICrossSection CreateShapeOval(double width, double height, IMaterial material) =>
      Concrete(material, new ShapeOval { Width = width, Height = height });

    #endregion

    #region Helpers

    private static CssSteelShapeIrec I(double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double flangeTaper, double edgeRadius) =>
      new() { Width = width, Height = height, WebThickness = webThickness, FlangeThickness = flangeThickness, Arc = webFlangeRadius, TapperF = flangeTaper, R1 = edgeRadius };

    private static CssSteelChannel Channel(double width, double height, double webThickness, double flangeThickness, double webFlangeRadius, double edgeRadius, double flangeTaper, bool mirrorZ) =>
      new() { Width = width, Depth = height, Tw = webThickness, Tf = flangeThickness, Rw = webFlangeRadius, Rf = edgeRadius, FlangeTaper = flangeTaper, MirrorZ = mirrorZ };

    private static CssSteelAngle Angle(double width, double height, double thickness, double innerRadius, double edgeRadius, bool mirrorY, bool mirrorZ) =>
      new() { Width = width, Depth = height, Thickness = thickness, Rw = innerRadius, ToeRadius = edgeRadius, MirrorY = mirrorY, MirrorZ = mirrorZ };

    private T Register<T>(T css) where T : ICrossSection
    {
      if (storage is ContainerStorage model)
      {
        model.Add<ICrossSection>(css);
      }

      return css;
    }

    private ICrossSection Single(CrossSectionType type, FabricationType fabrication, IMaterial material, IRegion2D geometry)
    {
      var css = new CrossSection { CrossSectionType = type, Fabrication = fabrication };
      css.Components.Items.Add(new CssComponent(geometry, material));
      return Register(css);
    }

    private ICrossSection Concrete(IMaterial material, ParametricRegion2D geometry) => Single(CrossSectionType.TYPE_UNKNOWN, FabricationType.General, material, geometry);

    private ICrossSection ColdFormed(AbstractCrossSectionCF css, double thickness, double radius, IMaterial material)
    {
      css.Thickness = thickness;
      css.Radius = radius;
      css.Material = material;
      css.Fabrication = FabricationType.CF;
      return Register(css);
    }

    /// <summary>
    /// A plate of the width and height centred at (y, z), added as the section's next component.
    /// </summary>
    private static ICssComponent Plate(CrossSection css, IMaterial material, double width, double height, double y, double z)
    {
      var component = new CssComponent(new Rectangle2D { Width = width, Height = height, OffsetY = y, OffsetZ = z }, material);
      css.Components.Items.Add(component);
      return component;
    }

    private static void AddWeld(CrossSection css, CssWeld weld, params ICssComponent[] parts)
    {
      if (weld != null)
      {
        css.Welds.Add(new ComponentWeld { WeldType = weld.WeldType, Size = weld.Size, Material = weld.Material, ConnectedParts = parts.ToList() });
      }
    }

    private ICrossSection CreateWeldedIAsym(IMaterial material, double topWidth, double topThickness, double bottomWidth, double bottomThickness, double webHeight, double webThickness, CssWeld topWeld, CssWeld bottomWeld, CrossSection css)
    {
      css.Fabrication = FabricationType.Welded;
      var top = Plate(css, material, topWidth, topThickness, 0, webHeight / 2 + topThickness / 2);
      var bottom = Plate(css, material, bottomWidth, bottomThickness, 0, -webHeight / 2 - bottomThickness / 2);
      var web = Plate(css, material, webThickness, webHeight, 0, 0);
      AddWeld(css, topWeld, top, web);
      AddWeld(css, bottomWeld, bottom, web);
      return Register(css);
    }

    /// <summary>
    /// Two profiles of the shape side by side, clear distance apart: the first at the left,
    /// mirrored about its z axis with mirrorFirst, the second mirrored with mirrorSecond. The pair
    /// holds both profiles' components; each part is a section of its own.
    /// </summary>
    private ICrossSection Pair(PairCrossSection pair, Func<ParametricRegion2D> shape, double width, double distance, bool mirrorFirst, bool mirrorSecond, IMaterial material)
    {
      pair.Fabrication = FabricationType.Hot;
      pair.DistaceBetweenProfiles = distance;
      double y = (distance + width) / 2;
      pair.CrossSectionPart1 = Part(shape(), -y, mirrorFirst, material);
      pair.CrossSectionPart2 = Part(shape(), y, mirrorSecond, material);
      foreach (var part in new[] { pair.CrossSectionPart1, pair.CrossSectionPart2 })
      {
        pair.Components.Items.Add(part.Components.Items[0]);
      }

      return Register(pair);
    }

    private static ICrossSection Part(ParametricRegion2D region, double y, bool mirror, IMaterial material)
    {
      region.OffsetY = y;
      if (region is CssSteelChannel channel)
      {
        channel.MirrorZ = mirror;
      }

      var part = new CrossSection { Fabrication = FabricationType.Hot };
      part.Components.Items.Add(new CssComponent(region, material));
      return part;
    }

    /// <summary>
    /// Two angles, the leg to stand up chosen by shortLegUp, their horizontal legs at the top when
    /// legsUp, else at the bottom: back to back distance apart (clear), or with toesInward their
    /// horizontal legs turned towards each other, their toes distance apart.
    /// </summary>
    private ICrossSection AnglePair(PairCrossSection pair, double width, double height, double thickness, double innerRadius, double edgeRadius, double distance, bool shortLegUp, bool legsUp, bool toesInward, IMaterial material)
    {
      double up = shortLegUp ? Math.Min(width, height) : Math.Max(width, height);
      double across = shortLegUp ? Math.Max(width, height) : Math.Min(width, height);
      pair.Fabrication = FabricationType.Hot;
      pair.DistaceBetweenProfiles = distance;
      ICrossSection Leg(double side)
      {
        var angle = Angle(across, up, thickness, innerRadius, edgeRadius, legsUp, toesInward ? side > 0 : side < 0);
        angle.OffsetY = side * (toesInward ? distance / 2 + across : distance / 2);
        var part = new CrossSection { Fabrication = FabricationType.Hot };
        part.Components.Items.Add(new CssComponent(angle, material));
        pair.Components.Items.Add(part.Components.Items[0]);
        return part;
      }

      pair.CrossSectionPart1 = Leg(-1);
      pair.CrossSectionPart2 = Leg(1);
      return Register(pair);
    }

    /// <summary>
    /// A box of count profiles of the shape, each placed by the action; the box keeps a section of
    /// one profile as the one it is made of.
    /// </summary>
    private ICrossSection Boxed(CrossSection box, Func<ParametricRegion2D> shape, IMaterial material, Action<ParametricRegion2D, int> place, int count)
    {
      box.Fabrication = FabricationType.Hot;
      var single = new CrossSection { Fabrication = FabricationType.Hot };
      single.Components.Items.Add(new CssComponent(shape(), material));
      switch (box)
      {
        case CrossSectionBox2I b2i: b2i.CrossSection = single; break;
        case CrossSectionBox2U b2u: b2u.CrossSection = single; break;
        case CrossSectionBox2L b2l: b2l.CrossSection = single; break;
        case CrossSectionBox4L b4l: b4l.CrossSection = single; break;
      }

      for (int i = 0; i < count; i++)
      {
        var region = shape();
        place(region, i);
        box.Components.Items.Add(new CssComponent(region, material));
      }

      return Register(box);
    }

    /// <summary>
    /// The shape of the library's cross-section of the name (in the table, or any table of the
    /// kind for an empty id).
    /// </summary>
    private ParametricRegion2D LibraryShape(string elementName, Guid tableId, CssType type, bool mirrorY, bool mirrorZ)
    {
      var filter = new MprlFilter { ContainerType = TableContainerType.CrossSections, CrossSectionTypeFilter = type };
      var element = mprlManager?.GetMprlElement(elementName, tableId, filter, null)
        ?? throw new ArgumentException($"The library holds no cross-section '{elementName}'.", nameof(elementName));
      var css = SyneLin.MprlManager.MprlToolsForCrossSection2.CreateCrossSection(element, null, new CssFactory(null, mprlManager), mirrorY, mirrorZ)
        ?? throw new ArgumentException($"The library's '{elementName}' is not a cross-section of its kind.", nameof(elementName));
      return (ParametricRegion2D)css.Components.Items[0].Geometry;
    }

    private static ICrossSection Named(ICrossSection css, string elementName, Guid tableId)
    {
      if (css is PairCrossSection pair)
      {
        pair.CrossSectionPart1.MPRLName = pair.CrossSectionPart2.MPRLName = elementName;
        pair.CrossSectionPart1.MprlTableID = pair.CrossSectionPart2.MprlTableID = tableId;
      }

      return css;
    }

    #endregion
  }
}
