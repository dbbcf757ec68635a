using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed Z with lips Lip.
  /// </summary>
  public class CrossSectionCFZed : AbstractCrossSectionCF
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double Lip { get; set; }

    public bool MirrorZ { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double bc = Width - Thickness, hc = Height - Thickness, cc = Lip - Thickness / 2;
      var p = new List<(double Y, double Z)> { (-bc, -hc / 2), (0, -hc / 2), (0, hc / 2), (bc, hc / 2) };
      if (cc > 0)
      {
        p.Insert(0, (-bc, -hc / 2 + cc));
        p.Add((bc, hc / 2 - cc));
      }

      yield return Mirror(p, MirrorZ, false);
    }
  }
}
