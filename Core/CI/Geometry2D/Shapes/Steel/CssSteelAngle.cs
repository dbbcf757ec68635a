using System;
using System.Collections.Generic;
using System.Linq;

namespace CI.Geometry2D.Shapes.Steel
{
  /// <summary>
  /// A rolled angle: horizontal leg Width, vertical leg Depth, Thickness, root radius Rw and toe
  /// radius ToeRadius; its corner at the origin, mirrored about its z axis (MirrorZ) or y axis
  /// (MirrorY).
  /// (Its dimensions are those its callers read.)
  /// </summary>
  public class CssSteelAngle : CI.Geometry2D.ParametricRegion2D
  {
    public double Width { get; set; }

    public double Depth { get; set; }

    public double Thickness { get; set; }

    public double Rw { get; set; }

    public double ToeRadius { get; set; }

    public bool MirrorY { get; set; }

    public bool MirrorZ { get; set; }

    public override double TorsionConstant => (Width + Depth - Thickness) * Math.Pow(Thickness, 3) / 3;

    protected override IEnumerable<Contour> GetLocalContours()
    {
      double t = Thickness;
      var p = new List<(double Y, double Z)> { (0, 0), (Width, 0), (Width, t), (t, t), (t, Depth), (0, Depth) };
      yield return Polygon(Round(p, new[] { (2, ToeRadius), (3, Rw), (4, ToeRadius) }), MirrorZ, MirrorY);
    }
  }
}
