/*
 * Builds a two-dimensional line drawing from the attic values of a SnowViewModel, using the line,
 * fill and dimension helpers inherited from BaseSnowSource. The constructor draws exactly one of
 * two pictures. DrawLoad runs when Attic.ProjectedSnowLoad is positive, and DrawSupports runs
 * otherwise. Both read their geometry from the SnowLoad property. Each dimension they add gets a
 * setter lambda that writes an edited value back into the matching Attic property of that same
 * model.
 */
using Pelvilor.Common.Scene;
using Pelvilor.Common.Structures;
using Pelvilor.DataModel.Snow;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
  public class AtticScene2D : BaseSnowSource
  {
    /// <summary>
    /// Drawing happens here, once, during construction, so SnowLoad must be assigned before either
    /// draw method runs.
    /// </summary>
    public AtticScene2D(SnowViewModel snowLoad)
      : base()
    {
      this.SnowLoad = snowLoad;
      // A positive projected load selects DrawLoad and returns early. A load of zero or below
      // falls through to DrawSupports.
      if (this.SnowLoad.Attic.ProjectedSnowLoad > 0)
      {
        DrawLoad();
        return;
      }

      DrawSupports();
    }

    private SnowViewModel SnowLoad { get; }

    /// <summary>
    /// Draws a vertical support of width b and height Height_h standing at the origin, an upper
    /// wall of fixed height h above it, and a horizontal line at Height_h out to x = s. It then
    /// adds a filled drift shape, a thick top line and an invisible vertical line.
    /// </summary>
    private void DrawSupports()
    {

      // These are fixed drawing sizes, not model values: b is the support width, h the wall height
      // above Height_h, and s the horizontal length.
      double b = 0.4;
      double h = 3.0;
      double s = 10;

      Point p1 = new Point();
      Point p2 = new Point();

      p1.X = 0;
      p1.Y = 0;

      p2.X = 0;
      p2.Y = SnowLoad.Attic.Height_h;

      ISceneItem support1 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      p1.X = 0;
      p1.Y = 0;

      p2.X = 0 + b;
      p2.Y = 0;

      ISceneItem support2 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      p1.X = b;
      p1.Y = 0;

      p2.X = b;
      p2.Y = SnowLoad.Attic.Height_h;

      ISceneItem support3 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      p1.X = 0;
      p1.Y = SnowLoad.Attic.Height_h;

      p2.X = 0;
      p2.Y = SnowLoad.Attic.Height_h + h;

      ISceneItem support4 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      // Placed at x = -1 so it sits left of the support, spanning y = 0 to Height_h. Editing it
      // assigns the new value to Attic.Height_h.
      Dimension2D supportDim = base.AddDimension(new System.Windows.Point(-1, 0), new System.Windows.Point(-1, SnowLoad.Attic.Height_h), 30, DimTextPosition.Left, SnowLoad.Attic.Height_h, (val) => { SnowLoad.Attic.Height_h = val; }, false,false);

      p1.X = 0;
      p1.Y = SnowLoad.Attic.Height_h;

      p2.X = s;
      p2.Y = SnowLoad.Attic.Height_h;

      base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      p1.X = s;
      p1.Y = SnowLoad.Attic.Height_h;

      p2.X = s;
      p2.Y = SnowLoad.Attic.Height_h + h;

      base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      // Draw drift
      double driftImpactRatio = (SnowLoad.Snow.Drifts_s2 / SnowLoad.Snow.Drifts_Lc);

      double x = 0;
      double y = 0;

      // The outline runs clockwise from the top right of the support. With Height_h = 3 the points
      // are (0.4,3), (10,3), (10,2), (7,2) and (0.4,0), so it drops by a third of the height at
      // the far end and slopes back to the support's base.
      List<(double x, double y)> pointList = new List<(double x, double y)>();
      pointList.Add((x + b, y + SnowLoad.Attic.Height_h));
      pointList.Add((x + s, y + SnowLoad.Attic.Height_h));
      pointList.Add((x + s, y + SnowLoad.Attic.Height_h - SnowLoad.Attic.Height_h / 3));
      pointList.Add((x + s * 0.7, y + SnowLoad.Attic.Height_h - SnowLoad.Attic.Height_h / 3));
      pointList.Add((x + b, y + 0));

      AddFill(pointList, BaseSnowSource.BlueBrush, 0.02);

      // Snow
      Pen pen = new Pen(Brushes.Black, thickness: 3);

      p1.X = -1;
      p1.Y = SnowLoad.Attic.Height_h + h;

      p2.X = s + 1;
      p2.Y = SnowLoad.Attic.Height_h + h;

      // The thick black line spans from one unit left of the origin to one unit past s, at the top
      // of the upper wall.
      ISceneItem snow = base.AddLine(p1, p2, pen);

      p1.X = 0;
      p1.Y = -SnowLoad.Attic.Height_h - SnowLoad.Attic.Height_h / 3;

      p2.X = 0;
      p2.Y = 0;

      // White with a thickness of 0.0001, so it leaves almost no visible mark. It still adds
      // geometry reaching down to y = -4/3·Height_h; with Height_h = 3 that is -4.
      ISceneItem w1 = base.AddLine(p1, p2, new Pen(Brushes.White, 0.0001));
    }

    /// <summary>
    /// Draws the roof profile and its supports, with a branch for each AtticType and each
    /// AtticShape. All vertical positions are measured from hp, the eave level of the roof.
    /// </summary>
    private void DrawLoad()
    {
      double b = 0.4;
      // h is a quarter of A_s and hp a third of h. With A_s = 12 that gives h = 3 and hp = 1.
      double h = SnowLoad.Attic.A_s / 4;
      double hp = h / 3;

      // For shape B the eave level is Height_h, which matches the flat roof that shape draws at
      // Height_h.
      if (SnowLoad.Attic.AtticShape == AtticShapeTypes.B)
      {
        hp = SnowLoad.Attic.Height_h;
      }

      double a = SnowLoad.Attic.A_s;
      double l = SnowLoad.Attic.L_s;
      double B = SnowLoad.Attic.Lb;

      Point p1;
      Point p2;

      // Type A puts the support at the left edge (x = 0 to b), hanging down Height_h from the
      // eave.
      if (SnowLoad.Attic.AtticType == AtticTypes.A)
      {
        p1 = new Point();
        p1.X = 0;
        p1.Y = hp;

        p2 = new Point();
        p2.X = 0;
        p2.Y = hp - SnowLoad.Attic.Height_h;

        ISceneItem wall1 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        p1 = new Point();
        p1.X = 0;
        p1.Y = hp - SnowLoad.Attic.Height_h;

        p2 = new Point();
        p2.X = 0 + b;
        p2.Y = hp - SnowLoad.Attic.Height_h;

        ISceneItem wall2 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        p1 = new Point();
        p1.X = b;
        p1.Y = hp;

        p2 = new Point();
        p2.X = b;
        p2.Y = hp - SnowLoad.Attic.Height_h;

        ISceneItem wall3 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        Dimension2D supportDim = base.AddDimension(new System.Windows.Point(-1, hp), new System.Windows.Point(-1, hp - SnowLoad.Attic.Height_h), 30, DimTextPosition.Left, SnowLoad.Attic.Height_h, (val) => { SnowLoad.Attic.Height_h = val; }, false, false);
      }

      double additionalHp = 0;

      if (SnowLoad.Attic.AtticType == AtticTypes.B)
      {
        // phb is how far the sloped roof from (0,hp) to (l,0) has dropped at x = B, so the support
        // top meets the roof. With hp = 1, B = 3 and l = 6, phb = 0.5 and the top sits at y = 0.5.
        // A flat roof (shape B) does not drop, hence 0.
        double phb = hp * B / l;

        if (SnowLoad.Attic.AtticShape == AtticShapeTypes.B)
        {
          phb = 0;
        }

        p1 = new Point();
        p1.X = B;
        p1.Y = hp - phb;

        p2 = new Point();
        p2.X = B;
        p2.Y = hp - phb - SnowLoad.Attic.Height_h;

        ISceneItem wall1 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        p1 = new Point();
        p1.X = B;
        p1.Y = hp - phb - SnowLoad.Attic.Height_h;

        p2 = new Point();
        p2.X = B + b;
        p2.Y = hp - phb - SnowLoad.Attic.Height_h;

        ISceneItem wall2 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        p1 = new Point();
        p1.X = B + b;
        p1.Y = hp - phb - SnowLoad.Attic.Height_h;

        p2 = new Point();
        p2.X = B + b;
        p2.Y = hp - phb;

        ISceneItem wall3 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        // Spans 0 to Lb along y = hp, and editing it writes Attic.Lb.
        Dimension2D supportLoDim = base.AddDimension(new System.Windows.Point(0, hp), new System.Windows.Point(SnowLoad.Attic.Lb, hp), 20, DimTextPosition.Right, SnowLoad.Attic.Lb, (val) => { SnowLoad.Attic.Lb = val; }, false, false);
        Dimension2D supportDim = base.AddDimension(new System.Windows.Point(-1, hp - phb), new System.Windows.Point(-1, hp - phb - SnowLoad.Attic.Height_h), 30, DimTextPosition.Left, SnowLoad.Attic.Height_h, (val) => { SnowLoad.Attic.Height_h = val; }, false, false);
      }

      p1 = new Point();
      p1.X = 0;
      p1.Y = hp;

      p2 = new Point();
      p2.X = 0;
      p2.Y = hp + h;

      ISceneItem wall4 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      // Shape A is a V: two lines meet at the low point (l, 0) and rise back to hp at x = a. For
      // type B the left slope starts at x = 0, because no support occupies 0 to b.
      if (SnowLoad.Attic.AtticShape == AtticShapeTypes.A)
      {
        p1 = new Point();
        if (SnowLoad.Attic.AtticType == AtticTypes.B)
        {
          p1.X = 0;
        }
        else
        {
          p1.X = b;
        }

        p1.Y = hp;

        p2 = new Point();
        p2.X = l;
        p2.Y = 0;

        ISceneItem roof1 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        p1 = new Point();
        p1.X = l;
        p1.Y = 0;

        p2 = new Point();
        p2.X = a;
        p2.Y = hp;

        ISceneItem roof2 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

        // The L_s dimension is drawn at y = h/4 only when the type is not B.
        if (SnowLoad.Attic.AtticType != AtticTypes.B)
        {
          Dimension2D wallHeightDim = base.AddDimension(new System.Windows.Point(0, h / 4), new System.Windows.Point(l, h / 4), 30, DimTextPosition.Right, SnowLoad.Attic.L_s, (val) => { SnowLoad.Attic.L_s = val; }, false, false);
        }
      }
      else
      {
        // Any shape other than A gets a single flat line at Height_h from the left edge, or from
        // b, to a.
        p1 = new Point();
        if (SnowLoad.Attic.AtticType == AtticTypes.B)
        {
          p1.X = 0;
        }
        else
        {
          p1.X = b;
        }

        p1.Y = SnowLoad.Attic.Height_h;

        p2 = new Point();
        p2.X = a;
        p2.Y = SnowLoad.Attic.Height_h;

        ISceneItem roof1 = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);
      }

      // Shows a, but editing it writes Attic.A_s, the same value a was read from.
      Dimension2D widthDim = base.AddDimension(new System.Windows.Point(0, hp + h), new System.Windows.Point(a, hp + h), 30, DimTextPosition.Right, a, (val) => { SnowLoad.Attic.A_s = val; }, false, false);

      p1 = new Point();
      p1.X = a;
      p1.Y = hp;

      p2 = new Point();
      p2.X = a;
      p2.Y = hp + h;

      ISceneItem wall = base.AddLine(p1, p2, Pelvilor.Common.Scene.Scene2D.DefaultPen);

      // Snow
      p1 = new Point();
      p1.X = -1;
      p1.Y = hp + h;

      p2 = new Point();
      p2.X = a + 1;
      p2.Y = hp + h;

      // The thick line at hp + h caps the two walls and overhangs each end by one unit.
      ISceneItem snow = base.AddLine(p1, p2, new Pen(Brushes.Black, thickness: 3));

      p1 = new Point();
      p1.X = 0;
      p1.Y = additionalHp - SnowLoad.Attic.Height_h - SnowLoad.Attic.Height_h / 3;

      p2 = new Point();
      p2.X = 0;
      p2.Y = additionalHp + 0;

      // additionalHp is still 0 here, so this is the same near-invisible line as in DrawSupports,
      // running from -4/3·Height_h to 0 at x = 0.
      ISceneItem w1 = base.AddLine(p1, p2, new Pen(Brushes.White, 0.0001));
    }
  }
}
