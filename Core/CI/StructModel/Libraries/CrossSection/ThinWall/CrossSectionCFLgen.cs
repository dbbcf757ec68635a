using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Libraries.CrossSection.ThinWall
{
  /// <summary>
  /// A cold-formed angle whose legs Width and Height meet at Angle (degrees).
  /// </summary>
  public class CrossSectionCFLgen : AbstractCrossSectionCF
  {
    public double Width { get; set; }

    public double Height { get; set; }

    public double Angle { get; set; }

    public bool MirrorY { get; set; }

    public bool MirrorZ { get; set; }

    protected override IEnumerable<List<(double Y, double Z)>> GetCenterlines()
    {
      double bc = Width - Thickness / 2, hc = Height - Thickness / 2, a = Angle * Math.PI / 180;
      yield return Mirror(new List<(double Y, double Z)> { (bc, 0), (0, 0), (hc * Math.Cos(a), hc * Math.Sin(a)) }, MirrorZ, MirrorY);
    }
  }
}
