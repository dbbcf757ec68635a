using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// Two cold-formed C+ back to back, Distance apart (clear).
  /// </summary>
  public class CrossSectionCF2Cpo : AbstractCrossSectionCF
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double Lip { get; set; }

    public double Lip2 { get; set; }

    public double Lip2Angle { get; set; }

    public double Distance { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double y = (Distance + Thickness) / 2;
      yield return CPlus(y, 1);
      yield return CPlus(-y, -1);
    }

    /// <summary>
    /// The C+ centreline with its web at y (its flanges on the side of the sign).
    /// </summary>
    private List<(double Y, double Z)> CPlus(double y, double sign)
    {
      double bc = Width - Thickness, hc = Height - Thickness, cc = Lip - Thickness / 2, a = Lip2Angle * Math.PI / 180;
      var p = Lipped(new List<(double Y, double Z)> { (bc, -hc / 2), (0, -hc / 2), (0, hc / 2), (bc, hc / 2) }, cc);
      if (Lip2 > 0)
      {
        p.Insert(0, (bc + Lip2 * Math.Sin(a), -hc / 2 + cc + Lip2 * Math.Cos(a)));
        p.Add((bc + Lip2 * Math.Sin(a), hc / 2 - cc - Lip2 * Math.Cos(a)));
      }

      return p.Select(q => (y + sign * q.Y, q.Z)).ToList();
    }
  }
}
