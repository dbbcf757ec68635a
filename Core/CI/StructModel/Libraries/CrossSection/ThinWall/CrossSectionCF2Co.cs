using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// Two cold-formed lipped C back to back, Distance apart (clear).
  /// </summary>
  public class CrossSectionCF2Co : AbstractCrossSectionCF
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double Lip { get; set; }

    public double Distance { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double bc = Width - Thickness, hc = Height - Thickness, cc = Lip - Thickness / 2, y = (Distance + Thickness) / 2;
      var c = Lipped(new List<(double Y, double Z)> { (bc, -hc / 2), (0, -hc / 2), (0, hc / 2), (bc, hc / 2) }, cc);
      yield return c.Select(p => (p.Y + y, p.Z)).ToList();
      yield return c.Select(p => (-p.Y - y, p.Z)).ToList();
    }
  }
}
